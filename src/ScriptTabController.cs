/*
 * Renders one script page in the current language as a scrolling list of cloned text blocks and
 * buttons. CreateTab clears the previous page, turns each line starting with '>' into a button
 * that carries the page id written after '#', and groups the other lines into text blocks between
 * the buttons. A button opens its page through ScriptsController, or returns to the main menu when
 * no id parses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScriptTabController : MonoBehaviour
{
	public GameObject Root;
	public Text Title;
	public Text OriginalTextField;
	public Button OriginalButton;
	/// <summary>
	/// Copied from the ScrollRect every frame; 1 means scrolled to the top.
	/// </summary>
	public float NormalizedPosition;

	private List<GameObject> allObjects;

	private ScriptsData currentData;

	public void Awake()
	{
		allObjects = new List<GameObject>();
	}

	public void Update()
	{
		NormalizedPosition = transform.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition;
	}

	public void OnEnable()
	{
		transform.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
	}

	public void ChangeLanguage()
	{
		// Rebuilds the current page in the newly selected language, so CreateTab must have run at
		// least once before.
		CreateTab(currentData);
	}

	public void CreateTab(ScriptsData data)
	{
		currentData = data;
		ClearButtons();

		Title.text = "" + data.Id;
		// Page ids above 9000, such as 9998 from the timer's about action, show no title.
		if (data.Id > 9000)
		{
			Title.text = "";
		}

		string[] texts = GetText(data).Split('\n');
		int buttonCount = 0;

		string previousText = string.Empty;
		for (int i = 0; i < texts.Length; i++)
		{
			string trimString = texts[i].Trim();
			if (trimString.StartsWith(">"))
			{
				// Flushes the text gathered so far so that it appears above this button.
				if (previousText.Length > 0)
				{
					AddText(previousText);
				}
				previousText = string.Empty;

				int id;
				// The id is whatever follows the first '#': '>Next#12' gives 12, while '>Back#' or
				// '>Back' gives -1.
				string[] split = trimString.Split('#');
				if (split.Length >= 2)
				{
					if (!int.TryParse(split[1], out id))
					{
						id = -1;
					}
				}
				else
				{
					id = -1;
				}
				AddButton(id, texts[i]);
				buttonCount++;
			}
			else
			{
				// Lines keep their original spacing. Blank lines inside a block are kept, but
				// blank lines before the first text of a block are dropped.
				if (previousText != string.Empty)
				{
					previousText += "\n";
				}
				previousText += texts[i];
			}
		}

		if (previousText.Length > 0)
		{
			AddText(previousText);
		}

		// Forcing the layout now lets the scroll reset below act on the new content size.
		Canvas.ForceUpdateCanvases();
		LayoutRebuilder.ForceRebuildLayoutImmediate(Root.GetComponent<RectTransform>());

		transform.GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
	}

	private GameObject AddButton(int scriptId, string text)
	{
		var button = Instantiate(OriginalButton.gameObject).GetComponent<Button>();
		button.gameObject.SetActive(true);
		button.onClick.AddListener(() => OnButtonPressed(scriptId));

		button.transform.SetParent(Root.transform);
		button.GetComponent<RectTransform>().localScale = Vector3.one;

		// '#.' becomes '.', any other '#' becomes a space, and the leading '>' is removed: '>
		// Next#12' shows as a tab, two spaces and 'Next 12'.
		string txt = text.Replace("#.", ".");
		txt = txt.Replace("#", " ");
		txt = txt.Replace("<t>", "\t");
		txt = txt.TrimStart();
		txt = txt.Remove(0, 1);
		txt = txt.TrimStart();
		txt = "\t  " + txt;
		button.transform.Find("Text").GetComponent<Text>().text = txt;

		allObjects.Add(button.gameObject);

		return button.gameObject;
	}

	private GameObject AddText(string text)
	{
		var textField = Instantiate(OriginalTextField.gameObject).GetComponent<Text>();
		textField.gameObject.SetActive(true);

		textField.transform.SetParent(Root.transform);
		textField.GetComponent<RectTransform>().localScale = Vector3.one;
		// '<t>' becomes a tab, and '&bull;' becomes a dash.
		string txt = text.Replace("<t>", "\t");
		txt = txt.Replace("&bull;", " - ");
		textField.text = txt;

		allObjects.Add(textField.gameObject);

		return textField.gameObject;
	}

	void OnButtonPressed(int id)
	{
		if (id >= 0)
		{
			ScriptsController.Instance.OpenScriptPage(id);
		}
		else
		{
			ScriptsController.Instance.UIController.SetState(UIController.MENU_STATE.Main);
		}
	}

	void ClearButtons()
	{
		foreach (GameObject obj in allObjects)
		{
			Destroy(obj);
		}
		allObjects.Clear();
	}

	private string GetText(ScriptsData data)
	{
		switch (LanguageManager.Instance.CurrentLanguage)
		{
			case LanguageManager.LANGUAGE.English: return data.English;
			case LanguageManager.LANGUAGE.Polish: return data.Polish;
			case LanguageManager.LANGUAGE.French: return data.French;
			case LanguageManager.LANGUAGE.Italian: return data.Italian;
			case LanguageManager.LANGUAGE.German: return data.German;
			case LanguageManager.LANGUAGE.Spanish: return data.Spanish;
			case LanguageManager.LANGUAGE.Russian: return data.Russian;
			case LanguageManager.LANGUAGE.Czech: return data.Czech;
			default: return string.Empty;
		}
	}
}
