/*
 * Runs a stage whose close-ups are a chest, three drawers and two hints. The first hint opens the
 * TextUp panel before its text. The third hint's text shows once per visit under comment_lock,
 * which the back button clears. The correct answer runs Bg_InputAction, which reveals the door and
 * clear text and sets clear_flg. The next BackBtnAction then calls StageClear.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ManagerSt22 : GameManager {

    private bool clear_flg;
    /// <summary>
    /// Keeps the St22_Hint_03 text to one showing per close-up visit. BackBtnAction clears it.
    /// </summary>
    private bool comment_lock;

    protected override IEnumerator Start()
    {
        UpscreenManager up = manager.upscreen;
        yield return StartCoroutine(base.Start());

        //コライダーを非適用にしたいオブジェクトをここに書く
        manager.ui.tk2d_collider.SetActive(false);

        //ステージ情報
        bg_input.answer = "2549";
        com.error_text = "St22_Error";
        up.Show("TextUp", "TextUp");

        GimmicText("St22_Intro", 0);
    }

    public override void UpScreenGimmic(string Name)
    {
        base.UpScreenGimmic(Name);
        UpscreenManager up = manager.upscreen;
        ItemManager item = manager.item;

        //UpScreenGimmic
        switch (Name)
        {
            case "St22_Hint_01":
                // Only this case opens the TextUp panel before showing its text.
                up.Show("TextUp", "TextUp");
                GimmicText("St22_Hint_01", 0);
                break;
            case "St22_Hint_03":
                // Repeat taps in the same visit do nothing until the back button resets the lock.
                if (!comment_lock)
                {
                    GimmicText("St22_Hint_03", 0);
                    comment_lock = true;
                }
                break;
            case "Bg07_Chest":
                GimmicText("Bg07_Chest", 0);
                break;
            case "Bg07_Drawer_01":
                GimmicText("Bg07_Drawer_01", 0);
                break;
            case "Bg07_Drawer_02":
                GimmicText("Bg07_Drawer_02", 0);
                break;
            case "Bg07_Drawer_03":
                GimmicText("Bg07_Drawer_03", 0);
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
        GimmicText("St22_Clear", 0);
        clear_flg = true;

    }

    public override void TextActction(string eve)
    {
        base.TextActction(eve);
        if (eve.Contains("st22_intro_0"))
        {
            int num;
            // Strips the prefix and parses the rest, so "st22_intro_02" becomes 2 and the key
            // "st22_intro_02". A non-numeric remainder gives "st22_intro_00".
            int.TryParse(eve.Replace("st22_intro_0", ""), out num);
            comment.Create("st22_intro_0" + num, 0, "stage");
        }
        else if (eve.Contains("st22_ending_0"))
        {
            int num;
            int.TryParse(eve.Replace("st22_ending_0", ""), out num);
            comment.Create("st22_ending_0" + num, 0, "stage");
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
        // Clearing the lock here lets the next visit to the third hint show its text again.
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
            // These four names are answered in UpScreenGimmic. The hint names are not listed and
            // go to the common branch.
            if (Name == "Bg07_Chest" ||
                Name == "Bg07_Drawer_01" ||
                Name == "Bg07_Drawer_02" ||
                Name == "Bg07_Drawer_03")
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
}
