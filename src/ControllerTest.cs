/*
 * Shows on screen the controller input seen most recently. Each frame Update polls Escape, four
 * named axes and joystick 1 buttons 0 to 19, and stores a label in text, which OnGUI then draws.
 */
using UnityEngine;

public class ControllerTest : MonoBehaviour {
	/// <summary>
	/// Keeps its last value while nothing is pressed, so the label shows the most recent input
	/// rather than the current one.
	/// </summary>
	public string text;
	public bool hide=true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The checks run in order and each match overwrites text, so the last match in a frame
		// wins. With Escape held and Vertical at 0.5, text ends as "Vertical 0.5".
		if (Input.GetKey (KeyCode.Escape))
			text = "Escape";


		if (Input.GetAxis ("Vertical") != 0) 
			text = "Vertical "+Input.GetAxis ("Vertical");
		if (Input.GetAxis ("Horizontal") != 0) 
			text = "Horizontal "+Input.GetAxis ("Horizontal");
		// Vertical2 and Horizontal2 must exist in the Input Manager, because GetAxis throws for an
		// unknown axis name.
		if (Input.GetAxis ("Vertical2") != 0) 
			text = "Vertical2 "+Input.GetAxis ("Vertical2");
		if (Input.GetAxis ("Horizontal2") != 0) 
			text = "Horizontal2 "+Input.GetAxis ("Horizontal2");



		// The button checks come after the axes, so a held button replaces any axis label.
		if(Input.GetKey(KeyCode.Joystick1Button0))
			text="JoystickButton0";
		
		if(Input.GetKey(KeyCode.Joystick1Button1))
			text="JoystickButton1";
		
		if(Input.GetKey(KeyCode.Joystick1Button2))
			text="JoystickButton2";
		
		if(Input.GetKey(KeyCode.Joystick1Button3))
			text="JoystickButton3";
		
		if(Input.GetKey(KeyCode.Joystick1Button4))
			text="JoystickButton4";
		
		if(Input.GetKey(KeyCode.Joystick1Button5))
			text="JoystickButton5";
		
		if(Input.GetKey(KeyCode.Joystick1Button6))
			text="JoystickButton6";
		
		if(Input.GetKey(KeyCode.Joystick1Button7))
			text="JoystickButton7";
		
		if(Input.GetKey(KeyCode.Joystick1Button8))
			text="JoystickButton8";
		
		if(Input.GetKey(KeyCode.Joystick1Button9))
			text="JoystickButton9";
		
		if(Input.GetKey(KeyCode.Joystick1Button10))
			text="JoystickButton10";
		
		if(Input.GetKey(KeyCode.Joystick1Button11))
			text="JoystickButton11";
		
		if(Input.GetKey(KeyCode.Joystick1Button12))
			text="JoystickButton12";
		
		if(Input.GetKey(KeyCode.Joystick1Button13))
			text="JoystickButton13";
		
		if(Input.GetKey(KeyCode.Joystick1Button14))
			text="JoystickButton14";
		
		if(Input.GetKey(KeyCode.Joystick1Button15))
			text="JoystickButton15";
		
		if(Input.GetKey(KeyCode.Joystick1Button16))
			text="JoystickButton16";
		
		if(Input.GetKey(KeyCode.Joystick1Button17))
			text="JoystickButton17";
		
		if(Input.GetKey(KeyCode.Joystick1Button18))
			text="JoystickButton18";
		
		if(Input.GetKey(KeyCode.Joystick1Button19))
			text="JoystickButton19";
	}
	void OnGUI () {
		// The label is drawn only while hide is true.
		if(hide)
			GUI.Label(new Rect(10, 10, 500, 20), text);
	}
}
