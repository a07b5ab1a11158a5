using UnityEngine;

/// <summary>
/// The menu scene's screens: opens one at a time, the open one closing first, and hands the settings
/// screen's opening and closing on to MenuSettings.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public enum MenuName { Main, Settings }

	public UISprite fade_bg;
	public MenuScreen[] screens;
	public MenuSettings settings;

	private MenuScreen menu_current;
	private MenuScreen menu_next;

	void Start ()
	{
		OpenMenu (MenuName.Main);
	}

	public void OpenMenu (MenuName id)
	{
		menu_next = System.Array.Find (screens, s => s.menu_id == id);

		// The asked screen opens once the open one reports it is gone.
		if (menu_current != null)
			menu_current.CloseMenu ();
		else
			OpenNext ();
	}

	public void OnMenuOpened (MenuName id)
	{
		if (id == MenuName.Settings)
			settings.OnMenuOpened ();
	}

	public void OnMenuClosed (MenuName id)
	{
		if (id == MenuName.Settings)
			settings.OnMenuClosed ();

		OpenNext ();
	}

	void OpenNext ()
	{
		menu_current = menu_next;
		menu_next = null;
		if (menu_current != null)
			menu_current.OpenMenu ();
	}
}
