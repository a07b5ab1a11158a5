// Stand-in for NGUI, the interface kit: each widget is a MonoBehaviour on its GameObject that holds the
// values it is given; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
	public Color effectColor = new Color(0f, 0f, 0f, 1f);
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor = new Color(1f, 1f, 1f, 1f);
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	public Color hover = new Color(1f, 1f, 1f, 1f);
	public Color pressed = new Color(1f, 1f, 1f, 1f);

	// Tints the widget on the button's object with its state's colour: disabled while its collider
	// takes no clicks, else normal.
	public void UpdateColor(bool instant)
	{
		UIWidget widget = GetComponent<UIWidget>();
		Collider collider = GetComponent<Collider>();
		if (widget != null)
			widget.color = collider != null && !collider.enabled ? disabledColor : defaultColor;
	}
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value;

	public void AddItem(string text)
	{
		items.Add(text);
	}
}
