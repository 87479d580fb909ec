// Small replacements for NGUI's UILabel and UITexture: scripts like any other, with what the game uses.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UITexture : MonoBehaviour { }
