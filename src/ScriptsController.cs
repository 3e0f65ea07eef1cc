/*
 * Finds a script page by id in the sheet data held under GoogleSheetsManager. When the page is
 * found, it switches the menu to the script tab and builds the page there. The component persists
 * across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScriptsController : MonoBehaviour
{
	public ScriptTabController ScriptTabController;
	public UIController UIController;

	public static ScriptsController Instance;
	private ScriptsData currentData;
	private List<string> actualChoices;

	void Awake()
    {
		Instance = this;
		DontDestroyOnLoad(gameObject);

		currentData = null;
	}

	public void OpenScriptPage(string page)
	{
		int id;
		// Text that is not a whole number is ignored.
		bool success = int.TryParse(page, out id);
		if (success)
		{
			OpenScriptPage(id);
		}
	}

	public void OpenScriptPage(int pageId)
	{
		ScriptsDataController data = GoogleSheetsManager.Instance.transform.GetComponentInChildren<ScriptsDataController>();

		bool isFound = false;
		for (int i = 0; i < data.DataArray.Length; i++)
		{
			// The loop does not break, so with duplicate ids the last match wins. An unknown id
			// changes nothing.
			if (data.DataArray[i].Id == pageId)
			{
				currentData = data.DataArray[i];
				isFound = true;
			}
		}

		if (isFound)
		{
			UIController.SetState(UIController.MENU_STATE.Script);
			ScriptTabController.CreateTab(currentData);
		}
	}
}
