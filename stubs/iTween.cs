// Replacement for iTween, written from its callers in HighscoreValueUp: each tween is a component
// on its object that steps on the stand-in's frames.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float duration, elapsed;
	Action<float> step;

	// Pairs each key with the value after it
	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// Sends onUpdate to go each frame with the value going from "from" to "to", as a float
	public static void ValueTo (GameObject go, Hashtable args)
	{
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
		string onUpdate = (string)args["onUpdate"];
		Run(go, Convert.ToSingle(args["time"]), t => go.SendMessage(onUpdate, t >= 1 ? to : from + (to - from) * t));
	}

	// Sets go's scale to scale, then brings it back to the scale it had
	public static void ScaleFrom (GameObject go, Vector3 scale, float time)
	{
		Vector3 end = go.transform.localScale;
		go.transform.localScale = scale;
		Run(go, time, t => go.transform.localScale = scale * (1 - t) + end * t);
	}

	// Ends the tweens running on go
	public static void Stop (GameObject go)
	{
		foreach (iTween tween in go.components.OfType<iTween>())
			tween.End();
	}

	static void Run (GameObject go, float time, Action<float> step)
	{
		iTween tween = go.AddComponent<iTween>();
		tween.duration = time;
		tween.step = step;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min(1, elapsed / duration);
		step(t);
		if (t >= 1)
			End();
	}

	// Runs no more, and is gone at the end of the frame
	void End ()
	{
		enabled = false;
		Destroy(this);
	}
}
