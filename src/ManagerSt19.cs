/*
 * Runs a stage where a sponge scrubs a hint. Taking the sponge adds slot 1 and resets the serifu
 * counter. The hint close-up turns its collider on only while Item1 is in item_state and the scrub
 * is unfinished. It shows text variant 0 before ScrubAfter and variant 2 after it, once per visit
 * through comment_lock, which BackBtnAction clears. The answer, clear text and StageClear on back
 * follow the shared stage flow.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ManagerSt19 : GameManager {

    private bool clear_flg;
    /// <summary>
    /// Limits the hint text to one showing per close-up visit; BackBtnAction resets it.
    /// </summary>
    private bool comment_lock;
    /// <summary>
    /// Becomes true only in ScrubAfter. From then on the hint text uses variant 2 and the hint
    /// collider stays off.
    /// </summary>
    private bool scrub_end;
    public GameObject st19_sponge;
    public GameObject st19_hint;

    protected override IEnumerator Start()
    {
        UpscreenManager up = manager.upscreen;
        yield return StartCoroutine(base.Start());

        //コライダーを非適用にしたいオブジェクトをここに書く
        manager.ui.tk2d_collider.SetActive(false);

        //ステージ情報
        bg_input.answer = "1561";
        com.error_text = "St19_Error";
        up.Show("TextUp", "TextUp");

        GimmicText("St19_Intro", 0);
    }

    public override void UpScreenGimmic(string Name)
    {
        base.UpScreenGimmic(Name);
        UpscreenManager up = manager.upscreen;
        ItemManager item = manager.item;

        //UpScreenGimmic
        switch (Name)
        {
            case "Bg05_Table":
                GimmicText("Bg05_Table", 0);
                break;
            case "St19_Sponge":
                item.ItemGet(1, "st19_item_sponge", true);
                st19_sponge.SetActive(false);
                manager.serifu.text_cnt = 0;
                GimmicText("St19_Sponge", 0);
                break;
            case "St19_Hint_02":
                // The collider is on only while Item1 is in item_state and scrubbing is not
                // finished. For example, before the sponge is taken it stays off.
                if (item.item_state.Contains("Item1") && scrub_end == false)
                {
                    st19_hint.GetComponent<Collider>().enabled = true;
                }
                else
                {
                    st19_hint.GetComponent<Collider>().enabled = false;
                }
                // Picks text variant 0 before the scrub and variant 2 after it. Either way it
                // shows at most once until comment_lock is cleared.
                if (scrub_end == false)
                {
                    if (comment_lock == false)
                    {
                        GimmicText("St19_Hint_01", 0);
                        comment_lock = true;
                    }
                }
                else
                {
                    if (comment_lock == false)
                    {
                        GimmicText("St19_Hint_01", 2);
                        comment_lock = true;
                    }
                }
                break;
            case "St19_Hamburger":
                GimmicText("St19_Hamburger", 0);
                break;
            case "Bg07_Shelf":
                GimmicText("Bg07_Shelf", 0);
                break;
        }
    }

    protected override IEnumerator Bg_InputAction()
    {
        UIManager ui = manager.ui;
        UpscreenManager up = manager.upscreen;

        //背景は入力完了で出現。
        com.bg01_door.SetActive(true);
        up.Close();
        ui.Screen_Lock(false);
        yield return new WaitForSeconds(1f);
        //以下実行処理を記述
        up.Show("TextUp", "TextUp");
        GimmicText("St19_Clear", 0);
        clear_flg = true;

    }

    public override void TextActction(string eve)
    {
        base.TextActction(eve);
        if (eve.Contains("st19_intro_0"))
        {
            int num;
            int.TryParse(eve.Replace("st19_intro_0", ""), out num);
            comment.Create("st19_intro_0" + num, 0, "stage");
        }
        else if (eve.Contains("st19_ending_0"))
        {
            int num;
            int.TryParse(eve.Replace("st19_ending_0", ""), out num);
            comment.Create("st19_ending_0" + num, 0, "stage");
        }
        else
        {
            comment.Create(eve, 0, "stage");
        }
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();

        //クリアしてたら初期化
        if (clear_flg) { StageClear(); }

        if (comment_lock == true) { comment_lock = false; }
    }
    public override void BgAction(int num)
    {
        base.BgAction(num);
    }


    protected override void CommonComments(string Name)
    {
        if (stage_num != 0)
        {
            // Only these two names are skipped. The sponge, hint and hamburger names reach the
            // common branch when passed here.
            if (Name == "Bg07_Shelf" ||
                Name == "Bg05_Table")
            {
                //StageManagerで処理
            }
            else
            {
                comment.Create(Name, stage_num, "common");
            }
        }
        return;
    }

    /// <summary>
    /// Finishes the scrub: turns the hint collider off, shows the after-scrub text and sets
    /// scrub_end so later visits show that text too.
    /// </summary>
    private void ScrubAfter()
    {
        st19_hint.GetComponent<Collider>().enabled = false;
        GimmicText("St19_Hint_01", 2);
        scrub_end = true;
    }
}
