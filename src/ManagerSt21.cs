/*
 * Runs a stage where three markers are collected into slots 2 to 4, along with a memo in slot 1.
 * Each tap on the memo close-up calls MarkerAction. It applies the first held marker it finds,
 * draws that marker's line, disables its slot and counts it. When the count reaches three, the
 * completion text shows. The answer, clear text and StageClear on back follow the shared stage
 * flow.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ManagerSt21 : GameManager {

    private bool clear_flg;
    private bool comment_lock;
    public GameObject st21_memo_dummy;
    public GameObject st21_memo;
    public GameObject st21_marker_01;
    public GameObject st21_marker_02;
    public GameObject st21_marker_03;
    /// <summary>
    /// Indexed 0, 1 and 2 by MarkerAction, so it needs at least three lines, one per marker.
    /// </summary>
    public GameObject[] st21_line;
    /// <summary>
    /// Counts markers drawn on the memo. MarkerAction checks it for the value 3 after every tap.
    /// </summary>
    private int marker_cnt;

    protected override IEnumerator Start()
    {
        UpscreenManager up = manager.upscreen;
        yield return StartCoroutine(base.Start());

        //コライダーを非適用にしたいオブジェクトをここに書く
        manager.ui.tk2d_collider.SetActive(false);

        //ステージ情報
        bg_input.answer = "4941";
        com.error_text = "St21_Error";
        up.Show("TextUp", "TextUp");

        GimmicText("St21_Intro", 0);

    }

    public override void UpScreenGimmic(string Name)
    {
        base.UpScreenGimmic(Name);
        UpscreenManager up = manager.upscreen;
        ItemManager item = manager.item;

        //UpScreenGimmic
        switch (Name)
        {
            case "St21_Hint":
                // Only the hint case opens the TextUp panel before its text.
                up.Show("TextUp", "TextUp");
                GimmicText("St21_Hint", 0);
                break;
            case "St21_Memo":
                item.ItemGet(1, "st21_item_memo", true);
                st21_memo_dummy.SetActive(false);
                st21_memo.SetActive(false);
                GimmicText("St21_Memo", 0);
                break;
            case "St21_Marker_01":
                item.ItemGet(2, "st21_item_marker_01", true);
                st21_marker_01.SetActive(false);
                GimmicText("St21_Marker_01", 0);
                break;
            case "St21_Marker_02":
                item.ItemGet(3, "st21_item_marker_02", true);
                st21_marker_02.SetActive(false);
                GimmicText("St21_Marker_02", 0);
                break;
            case "St21_Marker_03":
                item.ItemGet(4, "st21_item_marker_03", true);
                st21_marker_03.SetActive(false);
                GimmicText("St21_Marker_03", 0);
                break;
            case "Up_Memo":
                MarkerAction();
                break;
            case "Bg07_Drawer_02":
                GimmicText("Bg07_Drawer_02", 0);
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
        GimmicText("St21_Clear", 0);
        clear_flg = true;

    }

    public override void TextActction(string eve)
    {
        base.TextActction(eve);
        if (eve.Contains("st21_intro_0"))
        {
            int num;
            int.TryParse(eve.Replace("st21_intro_0", ""), out num);
            comment.Create("st21_intro_0" + num, 0, "stage");
        }
        else if (eve.Contains("st21_ending_0"))
        {
            int num;
            int.TryParse(eve.Replace("st21_ending_0", ""), out num);
            comment.Create("st21_ending_0" + num, 0, "stage");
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
    }
    public override void BgAction(int num)
    {
        base.BgAction(num);
    }


    protected override void CommonComments(string Name)
    {
        if (stage_num != 0)
        {
            if (Name == "Bg07_Drawer_02")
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

    private void MarkerAction()
    {
        // The pen sound plays on every memo tap, even when no marker matches.
        AudioController.Play("st21_pen");
        ItemManager item = manager.item;
        // Checks Item2, then Item3, then Item4 as substrings of item_state and applies only the
        // first match, so one tap draws at most one line.
        if (item.item_state.Contains("Item2"))
        {
            marker_cnt++;
            GimmicText("Up_Memo", 0);
            st21_line[0].SetActive(true);
            item.UseItemViewDisable(2);
        }
        else if (item.item_state.Contains("Item3"))
        {
            marker_cnt++;
            GimmicText("Up_Memo", 0);
            st21_line[1].SetActive(true);
            item.UseItemViewDisable(3);
        }
        else if (item.item_state.Contains("Item4"))
        {
            marker_cnt++;
            GimmicText("Up_Memo", 0);
            st21_line[2].SetActive(true);
            item.UseItemViewDisable(4);
        }
        // Checked after every tap. Once three markers are drawn, marker_cnt stays at 3, so a later
        // tap that matches no marker shows the variant-2 text again.
        if (marker_cnt == 3)
        {
            GimmicText("Up_Memo", 2);
        }
    }
}
