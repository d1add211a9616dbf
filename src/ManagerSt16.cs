/*
 * Runs one puzzle stage. After the shared setup it sets this stage's answer and error-text key,
 * then shows the intro text. Taps on close-up objects each show their own text, and the magazine
 * close-up first reopens the TextUp panel. A correct answer runs Bg_InputAction, which reveals the
 * door and the clear text and sets clear_flg. The following back-button press then runs
 * StageClear.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ManagerSt16 : GameManager {

    private bool clear_flg;
    private bool comment_lock;

    protected override IEnumerator Start()
    {
        UpscreenManager up = manager.upscreen;
        yield return StartCoroutine(base.Start());

        //コライダーを非適用にしたいオブジェクトをここに書く
        manager.ui.tk2d_collider.SetActive(false);

        //ステージ情報
        bg_input.answer = "2745";
        com.error_text = "St16_Error";
        up.Show("TextUp", "TextUp");

        GimmicText("St16_Intro", 0);
    }

    public override void UpScreenGimmic(string Name)
    {
        base.UpScreenGimmic(Name);
        UpscreenManager up = manager.upscreen;
        ItemManager item = manager.item;

        //UpScreenGimmic
        switch (Name)
        {
            case "Bg05_Phone":
                GimmicText("Bg05_Phone", 0);
                break;
            case "Bg03_Shelf":
                GimmicText("Bg03_Shelf", 0);
                break;
            case "Bg05_Table":
                GimmicText("Bg05_Table", 0);
                break;
            case "St16_Mag_02":
                // Only this case opens the TextUp panel before showing its text.
                up.Show("TextUp", "TextUp");
                GimmicText("St16_Mag_02", 0);
                break;
            case "Bg03_Microwave":
                GimmicText("Bg03_Microwave", 0);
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
        GimmicText("St16_Clear", 0);
        // Setting this flag is what lets the next BackBtnAction call run StageClear.
        clear_flg = true;

    }

    public override void TextActction(string eve)
    {
        base.TextActction(eve);
        if (eve.Contains("st16_intro_0"))
        {
            int num;
            // For "st16_ending_02" the remainder "2" parses to 2 and rebuilds the same key. With a
            // non-numeric remainder, num stays 0 and the key becomes "st16_intro_00".
            int.TryParse(eve.Replace("st16_intro_0", ""), out num);
            comment.Create("st16_intro_0" + num, 0, "stage");
        }
        else if (eve.Contains("st16_ending_0"))
        {
            int num;
            int.TryParse(eve.Replace("st16_ending_0", ""), out num);
            comment.Create("st16_ending_0" + num, 0, "stage");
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
            // These names are handled in UpScreenGimmic. Any other name, St16_Mag_02 included,
            // reaches the common comment together with stage_num.
            if (Name == "Bg05_Phone" ||
                Name == "Bg03_Shelf" ||
                Name == "Bg05_Table" ||
                Name == "Bg03_Microwave")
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
