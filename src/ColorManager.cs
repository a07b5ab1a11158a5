/*
 * Colours ColorItem widgets by side and by the colour set chosen in SessionManager. Every public
 * Color array is indexed by the same array_id, so each needs an entry for every set in use.
 * ApplyColors recolours every part the item has assigned, then derives its button's state colours
 * from the master background.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorManager : MonoBehaviour {
	public  Color[] white_lable;
	public  Color[] white_lable_outline;
	public  Color[] white_icon;
	public  Color[] white_glow;
	public  Color[] white_babckground_detailes;
	public  Color[] white_background_master;
	public  Color[] white_vignetting;
	public  Color[] black_lable;
	public  Color[] black_lable_outline;
	public  Color[] black_icon;
	public  Color[] black_glow;
	public  Color[] black_babckground_detailes;
	public  Color[] black_background_master;
	public  Color[] black_vignetting;
	public  Color[] vignetting_2;

	private string white_lable_bbc = "453828";
	private string black_lable_bbc = "D6BD92";


	private List<ColorItem> colorItems=new List<ColorItem>();
	public void ColoriseItem(ColorItem it)
	{
		ApplyColors (it, SessionManager.GetSide ()); 
	}
	/// <summary>
	/// Side zero or below gets the black label's hex string; any positive side gets the white one.
	/// </summary>
	public string getLableBBC(int side)
	{
		if (side<=0) return black_lable_bbc;
		return white_lable_bbc;
	}

	public void ApplyColors(ColorItem it, int side)
	{
		int array_id = SessionManager.GetGameSetColorsId ();

		// Set ids 0 and 1 swap places in the arrays; any other id indexes them directly, so id 1
		// reads entry 0.
		if (array_id == 1) array_id = 0;
		else if (array_id == 0) array_id = 1;

		// Opponent items take the other side's colours.
		if (it.opponent) side = -side;

		// Only side exactly 1 is white; 0 and every other value fall to the black branch.
		if (side == 1) {
			if (it.lable != null) 
			{
				it.lable.color = white_lable[array_id];
				it.lable.effectColor = white_lable_outline[array_id];
			}
			if (it.icon != null)
			{
				it.icon.color = white_icon[array_id];
				// The icon keeps its palette RGB, but its alpha is replaced by the item's opaque
				// value.
				it.icon.color=new Color(it.icon.color.r, it.icon.color.g, it.icon.color.b, it.opaque);
			}
			if (it.glow != null) it.glow.color = white_glow[array_id];
			if (it.background_detailes != null) it.background_detailes.color = white_babckground_detailes[array_id];
			if (it.background_master != null) it.background_master.color = white_background_master[array_id];
			if (it.vignetting_2 != null) it.vignetting_2.color = vignetting_2[array_id];
			if (it.vignetting.Length>0 && it.vignetting[0]!=null) it.vignetting[0].color = white_vignetting[array_id];
			if (it.vignetting.Length>1 && it.vignetting[1]!=null) it.vignetting[1].color = white_vignetting[array_id];
		} else {
			if (it.lable != null) 
			{
				it.lable.color = black_lable[array_id];
				it.lable.effectColor = black_lable_outline[array_id];
			}
			if (it.icon != null)
			{
				it.icon.color = black_icon[array_id];
				it.icon.color=new Color(it.icon.color.r, it.icon.color.g, it.icon.color.b, it.opaque);
			}
			if (it.glow != null) it.glow.color = black_glow[array_id];
			if (it.background_detailes != null) it.background_detailes.color = black_babckground_detailes[array_id];
			if (it.background_master != null) it.background_master.color = black_background_master[array_id];
			if (it.vignetting_2 != null) it.vignetting_2.color = vignetting_2[array_id];
			if (it.vignetting.Length>0 && it.vignetting[0]!=null) it.vignetting[0].color = black_vignetting[array_id];
			if (it.vignetting.Length>1 && it.vignetting[1]!=null) it.vignetting[1].color = black_vignetting[array_id];
		}

		// Any exception below, such as a missing background or collider, is discarded; the sprite
		// colours set above stay applied.
		try
		{
		UIButton b = it.background_master.GetComponent<UIButton> ();
		if (b != null) {
			if (b.GetComponent<Collider>().enabled)
				b.defaultColor=it.background_master.color;
			else
				b.disabledColor = new Color (it.background_master.color.r, it.background_master.color.g, it.background_master.color.b, 0.5f);
			// Hover and pressed darken RGB by 10% and 20% with alpha kept: master (1, 0.5, 0.2)
			// gives hover (0.9, 0.45, 0.18).
			b.hover = new Color (it.background_master.color.r * 0.9f, it.background_master.color.g * 0.9f, it.background_master.color.b * 0.9f, it.background_master.color.a);
			b.pressed = new Color (it.background_master.color.r * 0.8f, it.background_master.color.g * 0.8f, it.background_master.color.b * 0.8f, it.background_master.color.a);
			b.UpdateColor(true);
		}
		}
		catch(System.Exception)
		{
		}
	}
}
