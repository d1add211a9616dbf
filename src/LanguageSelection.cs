using UnityEngine;

/// <summary>
/// Put this script on the widget -- be it a button, label, sprite, etc, that you want
/// to use for changing the language setting. You can wire up OnClick() notification
/// in code: EventDelegate.Add(myButton.onClick, OnClick); Whenever the button gets
/// clicked, your code will be notified.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
    UIPopupList mList;

    void Start ()
    {
        mList = GetComponent<UIPopupList>();

        // If no languages are known, the popup keeps the items set up in the editor.
        if (Localization.knownLanguages != null)
        {
            mList.items.Clear();

            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
            {
                mList.items.Add(Localization.knownLanguages[i]);
            }

            // This shows the current language. The handler is added afterwards, so this assignment
            // does not write the language back.
            mList.value = Localization.language;
        }
        EventDelegate.Add(mList.onChange, OnChange);
    }

    void OnChange () 
    {
        // UIPopupList.current is the list that raised this change.
        Localization.language = UIPopupList.current.value;
    }
}
