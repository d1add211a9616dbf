/*
 * Controls an NGUI sprite used as a fade layer. UIFadeOn and UIFadeOff switch the sprite and its
 * 2D collider together, so touches are blocked only while it is shown. UIFadeIn and UIFadeOut
 * restart its TweenAlpha between opaque and transparent, then wait the same number of seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NGUIFade : MonoBehaviour
{
    public UI2DSprite sprt;
    public TweenAlpha alpha;

    #region UIフェードオンオフ
    public void UIFadeOn()
    {
        sprt.GetComponent<Collider2D>().enabled = true;
        sprt.enabled = true;
    }

    public void UIFadeOff()
    {
        sprt.GetComponent<Collider2D>().enabled = false;
        sprt.enabled = false;
    }
    #endregion

    #region UIフェードインアウト
    public IEnumerator UIFadeIn(float sec)
    {
        alpha.from = 1;
        alpha.to = 0;
        alpha.duration = sec;
        // Rewinds before enabling, so every fade starts from its own starting alpha even after an
        // earlier fade.
        alpha.ResetToBeginning();
        alpha.enabled = true;
        yield return new WaitForSeconds(sec);
    }
    public IEnumerator UIFadeOut(float sec)
    {
        alpha.from = 0;
        alpha.to = 1;
        alpha.duration = sec;
        alpha.ResetToBeginning();
        alpha.enabled = true;
        yield return new WaitForSeconds(sec);
    }
    #endregion
}
