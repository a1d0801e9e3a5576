// Replacement for NGUI, written from its callers in the game's scripts: labels, sprites, button
// messages, a scroll bar, a tween that can be enabled, and NGUITools' null-safe activation.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public string spriteName = "";
	float fill = 1;

	/// <summary>Kept within 0..1, as NGUI keeps it.</summary>
	public float fillAmount { get { return fill; } set { fill = System.Math.Clamp(value, 0, 1); } }
}

/// <summary>A click on the button sends functionName to target, with the button object.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() { target.SendMessage(functionName, gameObject); }
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

public class TweenHeight : MonoBehaviour { }

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}
}
