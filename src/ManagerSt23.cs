/*
 * Runs a stage with a picture, seals, a PC and glasses hidden in a drawer. Before the glasses are
 * taken, the drawer close-up shows its text. Taking them adds slot 2, hides the scene object and
 * sets item2_get, which silences the drawer text afterwards. The picture uses text variant 2 and
 * the other close-ups use variant 0. The correct answer then leads through Bg_InputAction and the
 * back button to StageClear.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ManagerSt23 : GameManager {

    private bool clear_flg;
    private bool comment_lock;
    public GameObject st23_glasses;
    /// <summary>
    /// True once the glasses are taken. After that, the drawer close-up shows nothing from this
    /// switch.
    /// </summary>
    private bool item2_get;

    protected override IEnumerator Start()
    {
        UpscreenManager up = manager.upscreen;
        yield return StartCoroutine(base.Start());

        //コライダーを非適用にしたいオブジェクトをここに書く
        manager.ui.tk2d_collider.SetActive(false);

        //ステージ情報
        bg_input.answer = "5071";
        com.error_text = "St23_Error";
        up.Show("TextUp", "TextUp");

        GimmicText("St23_Intro", 0);
    }

    public override void UpScreenGimmic(string Name)
    {
        base.UpScreenGimmic(Name);
        UpscreenManager up = manager.upscreen;
        ItemManager item = manager.item;

        //UpScreenGimmic
        switch (Name)
        {
            case "St23_Picture":
                // Unlike the other cases here, the picture shows text variant 2.
                GimmicText("St23_Picture", 2);
                break;
            case "Item1":
                GimmicText("Item1", 0);
                break;
            case "Seal_Sunglasses":
                GimmicText("Seal_Sunglasses", 0);
                break;
            case "Bg07_PC":
                GimmicText("Bg07_PC", 0);
                break;
            case "Bg07_Drawer_03":
                // The drawer text shows only while the glasses are still inside.
                if (item2_get == false)
                {
                    GimmicText("Bg07_Drawer_03", 0);
                }
                break;
            case "St23_Glasses":
                item.ItemGet(2, "st23_item_glasses", true);
                st23_glasses.SetActive(false);
                // Set before the glasses text is shown, so any later drawer visit skips its text.
                item2_get = true;
                GimmicText("St23_Glasses", 0);
                break;
            case "Seal_Glasses":
                GimmicText("Seal_Glasses", 0);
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
        GimmicText("St23_Clear", 0);
        clear_flg = true;

    }

    public override void TextActction(string eve)
    {
        base.TextActction(eve);
        if (eve.Contains("st23_intro_0"))
        {
            int num;
            // For "st23_ending_03" the remainder "3" gives the key "st23_ending_03". Unparsable
            // remainders fall back to 0.
            int.TryParse(eve.Replace("st23_intro_0", ""), out num);
            comment.Create("st23_intro_0" + num, 0, "stage");
        }
        else if (eve.Contains("st23_ending_0"))
        {
            int num;
            int.TryParse(eve.Replace("st23_ending_0", ""), out num);
            comment.Create("st23_ending_0" + num, 0, "stage");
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
            // Only Bg07_PC and Bg07_Drawer_03 are skipped here. The picture, seal, glasses and
            // Item1 names fall through to the common comment.
            if (Name == "Bg07_PC" ||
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
