/*
 * Runs a stage with a toast that can be taken from the microwave. Before the toast is taken, the
 * microwave close-up shows the toast text. Taking the toast adds slot 1, hides the scene object
 * and sets item_get, so later microwave visits show nothing from this switch. The remaining
 * close-ups show their own texts. The correct answer then leads through Bg_InputAction and the
 * back button to StageClear.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ManagerSt20 : GameManager {

    private bool clear_flg;
    private bool comment_lock;
    public GameObject st20_toast;
    /// <summary>
    /// True once the toast has been picked up. It silences the microwave's toast text from then on.
    /// </summary>
    private bool item_get;

    protected override IEnumerator Start()
    {
        UpscreenManager up = manager.upscreen;
        yield return StartCoroutine(base.Start());

        //コライダーを非適用にしたいオブジェクトをここに書く
        manager.ui.tk2d_collider.SetActive(false);

        //ステージ情報
        bg_input.answer = "5925";
        com.error_text = "St20_Error";
        up.Show("TextUp", "TextUp");

        GimmicText("St20_Intro", 0);
    }

    public override void UpScreenGimmic(string Name)
    {
        base.UpScreenGimmic(Name);
        UpscreenManager up = manager.upscreen;
        ItemManager item = manager.item;

        //UpScreenGimmic
        switch (Name)
        {
            case "Bg03_Microwave":
                // Shows the toast text only while the toast is still in the microwave. Once
                // item_get is set, this case adds no text.
                if (item_get == false)
                {
                    GimmicText("St20_Toast", 0);
                }
                break;
            case "St20_Toast":
                // Adds the toast to slot 1 and sets item_get after showing its text, so the
                // microwave case stops repeating it.
                item.ItemGet(1, "st20_item_toast", true);
                st20_toast.SetActive(false);
                GimmicText("St20_Toast", 0);
                item_get = true;
                break;
            case "Bg05_Table":
                GimmicText("Bg05_Table", 0);
                break;
            case "Bg02_Toilet":
                GimmicText("Bg02_Toilet", 0);
                break;
            case "St20_Mouse":
                GimmicText("St20_Mouse", 0);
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
        GimmicText("St20_Clear", 0);
        clear_flg = true;

    }

    public override void TextActction(string eve)
    {
        base.TextActction(eve);
        if (eve.Contains("st20_intro_0"))
        {
            int num;
            int.TryParse(eve.Replace("st20_intro_0", ""), out num);
            // For "st20_intro_01" the remainder "1" gives the key "st20_intro_01". If the
            // remainder cannot be parsed, the key becomes "st20_intro_00".
            comment.Create("st20_intro_0" + num, 0, "stage");
        }
        else if (eve.Contains("st20_ending_0"))
        {
            int num;
            int.TryParse(eve.Replace("st20_ending_0", ""), out num);
            comment.Create("st20_ending_0" + num, 0, "stage");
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
            // Bg05_Table and Bg02_Toilet get their text from UpScreenGimmic. The microwave, toast
            // and mouse names are not listed, so they also reach the common branch.
            if (Name == "Bg05_Table" ||
                Name == "Bg02_Toilet")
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
