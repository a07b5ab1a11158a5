/*
 * Shows a menu screen and fades it in or out using the menu manager's shared fade sprite. OpenMenu
 * picks which navigation buttons are visible, activates the screen and sets the fade target to
 * transparent. CloseMenu makes the fade sprite visible at zero alpha and sets the target to
 * opaque. Each frame, Update moves the sprite's alpha toward the target. When the target is
 * reached it reports OnMenuOpened or OnMenuClosed to the manager, then hides the sprite or this
 * screen.
 */
using UnityEngine;

public class MenuScreen : MonoBehaviour
{
	public MenuManager.MenuName menu_id;
	public MenuManager menuManager;
	public UIPanel panel;
	public bool use_ok_cancell = false;

	public bool button_back_available = true;
	public bool button_forward_available = true;

	public GameObject button_ok;
	public GameObject button_ok_center;
	public GameObject button_cancell;
	public GameObject button_back;
	public GameObject button_forward;

    private float alpha_trg;
	/// <summary>
	/// Alpha units per second; at 15 a full 0 to 1 fade lasts about 1/15 s, roughly 67 ms.
	/// </summary>
	private float alpha_dump = 15f;
	private bool animate_fadesprite;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (animate_fadesprite)
			AnimateFadeSprite ();
	}

	public void OpenMenu ()
	{
		// OK, cancel and centred OK are null-checked only on this path, so the OK/cancel path
		// needs all five buttons assigned.
		if (!use_ok_cancell) {
			button_back.SetActive (button_back_available);
			button_forward.SetActive (button_forward_available);
			
			if (button_cancell != null)
				button_cancell.SetActive (false);
			
			if (button_ok != null)
				button_ok.SetActive (false);
			
			if (button_ok_center != null)
				button_ok_center.SetActive (false);
		}
		else
		{
			button_back.SetActive(false);
			button_forward.SetActive(false);
			button_cancell.SetActive(false);
			button_ok.SetActive(false);
			button_ok_center.SetActive(false);

			// With OK/cancel, an available back slot shows cancel and an available forward slot OK
			// beside it; no back slot shows only the centered OK.
			if (button_back_available)
			{
				button_ok_center.SetActive(false);
				button_cancell.SetActive(true);
				if (button_forward_available)
				{
					button_ok.SetActive(true);
				}
			}
			else
				button_ok_center.SetActive (true);
			
		}
		
		// The fade starts from whatever alpha the sprite has now. Activating the object is
		// required, because Update never runs while it is inactive.
		alpha_trg = 0f;
		animate_fadesprite = true;
		this.gameObject.SetActive (true);
	}
	
	public void CloseMenu ()
	{
		alpha_trg = 1f;
		animate_fadesprite = true;
        // The close fade always restarts from transparent, so the sprite covers the screen
        // gradually.
        menuManager.fade_bg.alpha = 0f;
		menuManager.fade_bg.gameObject.SetActive (true);
	}
	
	void AnimateFadeSprite ()
	{
		if (animate_fadesprite) {
			menuManager.fade_bg.alpha = Mathf.MoveTowards (menuManager.fade_bg.alpha, alpha_trg, Time.deltaTime * alpha_dump);
			// Exact comparison is reliable here because MoveTowards returns the target itself once
			// it is within one step.
			if (menuManager.fade_bg.alpha == alpha_trg) {
				animate_fadesprite = false;
				if (alpha_trg == 0f) {
					menuManager.OnMenuOpened (menu_id);
					menuManager.fade_bg.gameObject.SetActive(false);
				}
				else
				{
					menuManager.OnMenuClosed(menu_id);
					this.gameObject.SetActive(false);
				}
			}
		}
	}

}
