/*
 * Plays the opening music and, one second after Start, reveals the first text tween. Each later
 * OpeningGimmic call enables the next of four tweens, and the fifth call loads scene st01. cnt
 * records how far the sequence has advanced, so Text needs at least four entries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Opening : MonoBehaviour
{
	// 流れ
	int cnt = 0;
	// 文章用
	public TweenAlpha[] Text;
	
	void Start ()
	{
		StartCoroutine("_Start");
		AudioController.PlayMusic("openning");
	}
	
	// 操作停止用
	IEnumerator _Start()
	{
		yield return new WaitForSeconds(1);
		OpeningGimmic();
		StopCoroutine("_Start");
	}
	
	// 流れよー
	public void OpeningGimmic()
	{
		if(cnt==0)
		{
			Text[0].enabled=true;
			cnt++;
		}
		else if(cnt==1)
		{
			Text[1].enabled=true;
			cnt++;
		}
		else if(cnt==2)
		{
			Text[2].enabled=true;
			cnt++;
		}
		else if(cnt==3)
		{
			Text[3].enabled=true;
			cnt++;
		}
		else if (cnt==4)
		{
			StartCoroutine("SceneMove","st01");
		}
	}

	IEnumerator SceneMove(string where)
	{
		Application.LoadLevel(where);
		yield break;
	}
}
