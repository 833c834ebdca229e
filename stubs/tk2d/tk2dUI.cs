// Stand-in for 2D Toolkit: UI toggle, scrollbar and text input. They keep their values and draw nothing.
using UnityEngine;

public class tk2dUIToggleControl : MonoBehaviour
{
	public bool IsOn;
	public event System.Action OnToggle;

	void OnMouseDown()
	{
		IsOn = !IsOn;
		if (OnToggle != null) OnToggle();
	}
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public float Value;
}

public class tk2dUITextInput : MonoBehaviour
{
	public string Text = "";
	bool focused;

	public void SetFocus(bool focus) { focused = focus; }
}
