// Stand-in for the NGUI interface widgets the scripts use. Nothing is drawn: each widget keeps
// its state so that the host can show it.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class UIToggle : MonoBehaviour
{
	public bool value;

	// A click on a toggle flips it.
	void OnClick()
	{
		value = !value;
	}
}

public class UIInput : MonoBehaviour
{
}

public class HUDText : MonoBehaviour
{
	public readonly List<string> entries = new List<string>();

	public void Add(object text, Color color, float stayDuration)
	{
		entries.Add(text.ToString());
	}
}
