using UnityEngine;
/// <summary>
/// Language selection popup list.
/// </summary>
[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	/// <summary>
	/// Initialize the dropdown list component.
	/// </summary>
	void Start ()
	{
		mList = GetComponent<UIPopupList>();
		UpdateList();

		// The receiver is registered only after the initial selection has been assigned.
		mList.eventReceiver = gameObject;
		mList.functionName = "OnLanguageSelection";
	}

	/// <summary>
	/// Update the drop down list items in case they changed.
	/// </summary>
	void UpdateList ()
	{
		// Nothing changes unless a localization instance has at least one language. Otherwise the
		// existing items stay.
		if (Localization.instance != null && Localization.instance.languages != null && Localization.instance.languages.Length > 0)
		{
			mList.items.Clear();
			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
				// Null assets are skipped, so an item's index can differ from its index in
				// languages.
				if (asset != null) mList.items.Add(asset.name);
			}

			mList.selection = Localization.instance.currentLanguage;
		}
	}

	/// <summary>
	/// Language selection callback. Forces a localization service refresh.
	/// </summary>
	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null)
		{
			Localization.instance.currentLanguage = language;
		}
	}
}
