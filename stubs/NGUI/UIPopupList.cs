// Stand-in for NGUI's UIPopupList: a choice among items; a new value runs onChange with
// `current` set to the list.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mValue;

	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			current = this;
			EventDelegate.Execute(onChange);
		}
	}
}
