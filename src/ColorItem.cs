/*
 * Holds one UI element's label and sprites for the ColorManager on the _System-tagged object to
 * colour on Awake; an attached UIButton gets a half-alpha disabled colour.
 */
using UnityEngine;

public class ColorItem : MonoBehaviour {
	public bool opponent;
	public UILabel lable;
	public UISprite icon;
	public UISprite glow;
	public UISprite background_detailes;
	public UISprite background_master;
	public UISprite[] vignetting;
	public UISprite vignetting_2;
	public float opaque=1;
	private void Awake()
	{
		GameObject.FindGameObjectWithTag("_System").GetComponent<ColorManager>().ColoriseItem(this);

		UIButton b = GetComponent<UIButton> ();

		if (b != null)
			b.disabledColor = new Color(b.defaultColor.r, b.defaultColor.g, b.defaultColor.b, 0.5f);
	}
}
