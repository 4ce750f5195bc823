// Stand-in for NGUI's widgets: sliders, labels, sprites, buttons and toggles hold their values;
// buttons and toggles act on the OnClick message; UISavedOption keeps a toggle in PlayerPrefs.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour {
	float sliderValue;

	public float value {
		get { return sliderValue; }
		set { sliderValue = Mathf.Clamp01 (value); }
	}
}

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UIBasicSprite : MonoBehaviour {
	public enum Flip { Nothing, Horizontally, Vertically, Both }
	public Flip flip;
}

public class UISprite : UIBasicSprite {
	public string spriteName;
}

public class UIButton : MonoBehaviour {
	public Color defaultColor, disabledColor;
	public List<EventDelegate> onClick = new List<EventDelegate> ();
	Color startColor;

	/// <summary>
	/// NGUI's isEnabled also requires an enabled collider; this stub checks only the component's
	/// enabled flag.
	/// </summary>
	public bool isEnabled {
		get { return enabled; }
	}

	void Awake ()
	{
		startColor = defaultColor;
	}

	public void ResetDefaultColor ()
	{
		defaultColor = startColor;
	}

	void OnClick ()
	{
		if (isEnabled) {
			EventDelegate.Execute (onClick);
		}
	}
}

public class UIButtonScale : MonoBehaviour {
}

public class UIToggle : MonoBehaviour {
	public static UIToggle current;
	public List<EventDelegate> onChange = new List<EventDelegate> ();
	bool toggleValue = true;

	public bool value {
		get { return toggleValue; }
		set {
			if (toggleValue == value) {
				return;
			}
			toggleValue = value;
			current = this;
			EventDelegate.Execute (onChange);
			current = null;
		}
	}

	void OnClick ()
	{
		value = !value;
	}
}

public class UISavedOption : MonoBehaviour {
	public string keyName;
	UIToggle toggle;

	void Awake ()
	{
		toggle = GetComponent<UIToggle> ();
		toggle.onChange.Add (new EventDelegate (this, "Save"));
	}

	void OnEnable ()
	{
		toggle.value = PlayerPrefs.GetInt (keyName, toggle.value ? 1 : 0) == 1;
	}

	public void Save ()
	{
		PlayerPrefs.SetInt (keyName, toggle.value ? 1 : 0);
	}
}
