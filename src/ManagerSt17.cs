/*
 * Runs one puzzle stage. It sets the answer and error-text key, shows the intro, and answers taps
 * on the clothes, bookshelf and cardboard close-ups with their texts. The correct answer reveals
 * the door and the clear text through Bg_InputAction and sets clear_flg. The next BackBtnAction
 * then calls StageClear.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ManagerSt17 : GameManager {

    private bool clear_flg;
    private bool comment_lock;

    protected override IEnumerator Start()
    {
        UpscreenManager up = manager.upscreen;
        // The base Start has to finish first; the collider switch, answer and intro all come after
        // it.
        yield return StartCoroutine(base.Start());

        //コライダーを非適用にしたいオブジェクトをここに書く
        manager.ui.tk2d_collider.SetActive(false);

        //ステージ情報
        bg_input.answer = "5279";
        com.error_text = "St17_Error";
        up.Show("TextUp", "TextUp");

        GimmicText("St17_Intro", 0);
    }

    public override void UpScreenGimmic(string Name)
    {
        base.UpScreenGimmic(Name);
        UpscreenManager up = manager.upscreen;
        ItemManager item = manager.item;

        //UpScreenGimmic
        switch (Name)
        {
            case "St17_Clothes":
                GimmicText("St17_Clothes", 0);
                break;
            case "Bg07_Bookshelf":
                GimmicText("Bg07_Bookshelf", 0);
                break;
            case "St17_Danbo":
                GimmicText("St17_Danbo", 0);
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
        GimmicText("St17_Clear", 0);
        // Marks the stage as cleared so that the following back-button press runs StageClear.
        clear_flg = true;

    }

    public override void TextActction(string eve)
    {
        base.TextActction(eve);
        if (eve.Contains("st17_intro_0"))
        {
            int num;
            // Only the text after the prefix is parsed. "st17_intro_04" yields 4 and the key
            // "st17_intro_04", while unparsable remainders fall back to 0.
            int.TryParse(eve.Replace("st17_intro_0", ""), out num);
            comment.Create("st17_intro_0" + num, 0, "stage");
        }
        else if (eve.Contains("st17_ending_0"))
        {
            int num;
            int.TryParse(eve.Replace("st17_ending_0", ""), out num);
            comment.Create("st17_ending_0" + num, 0, "stage");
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
            // Only Bg07_Bookshelf is excluded here, so St17_Clothes and St17_Danbo reach the
            // common branch whenever CommonComments is called with them.
            if (Name == "Bg07_Bookshelf")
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
