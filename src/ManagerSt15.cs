/*
 * Runs one puzzle stage. After the shared setup it sets the stage's four-digit answer and
 * error-text key, then shows the intro text. Taps on close-up objects show each object's text.
 * Entering the right answer runs Bg_InputAction, which reveals the door, shows the clear text and
 * sets clear_flg, so the next BackBtnAction call runs StageClear. Text events from the base class
 * come back through TextActction and become stage comments. Tapping the TV also plays a four-frame
 * screen animation, which the back button stops by name.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ManagerSt15 : GameManager {

    /// <summary>
    /// Set only when the clear text has been shown; BackBtnAction checks it to run StageClear.
    /// </summary>
    private bool clear_flg;
    private bool comment_lock;
    public SpriteManager screen_sprt;

    protected override IEnumerator Start()
    {
        UpscreenManager up = manager.upscreen;
        // Waits for the base Start coroutine to finish before any stage-specific setup runs.
        yield return StartCoroutine(base.Start());

        //コライダーを非適用にしたいオブジェクトをここに書く
        manager.ui.tk2d_collider.SetActive(false);

        //ステージ情報
        bg_input.answer = "4169";
        com.error_text = "St15_Error";
        up.Show("TextUp", "TextUp");

        GimmicText("St15_Intro", 0);
    }

    public override void UpScreenGimmic(string Name)
    {
        base.UpScreenGimmic(Name);
        UpscreenManager up = manager.upscreen;
        ItemManager item = manager.item;

        //UpScreenGimmic
        switch (Name)
        {
            case "Bg04_Tv":
                GimmicText("Bg04_Tv", 0);
                // Started by its string name so BackBtnAction can stop it with
                // StopCoroutine("Hint_Chnage"); in Unity, a coroutine started from a string is
                // stopped through the same string form.
                StartCoroutine("Hint_Chnage");
                break;
            case "Bg06_Clock":
                GimmicText("Bg06_Clock", 0);
                break;
            case "Bg02_Mirror":
                manager.serifu.text_cnt = 0;
                GimmicText("Bg02_Mirror", 0);
                break;
            case "Bg05_Closet":
                GimmicText("Bg05_Closet", 0);
                break;
            case "Bg07_Chest":
                GimmicText("Bg07_Chest", 0);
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
        GimmicText("St15_Clear", 0);
        clear_flg = true;

    }

    public override void TextActction(string eve)
    {
        base.TextActction(eve);
        if (eve.Contains("st15_intro_0"))
        {
            int num;
            // Strips the prefix and parses the rest, so "st15_intro_03" gives 3 and rebuilds
            // "st15_intro_03". A remainder that is not a number leaves num at 0 and gives
            // "st15_intro_00".
            int.TryParse(eve.Replace("st15_intro_0", ""), out num);
            comment.Create("st15_intro_0" + num, 0, "stage");
        }
        else if (eve.Contains("st15_ending_0"))
        {
            int num;
            int.TryParse(eve.Replace("st15_ending_0", ""), out num);
            comment.Create("st15_ending_0" + num, 0, "stage");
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
        // If the animation is stopped before its last step, the TV sprite stays visible on
        // whichever frame it had reached.
        StopCoroutine("Hint_Chnage");
    }
    public override void BgAction(int num)
    {
        base.BgAction(num);
    }


    protected override void CommonComments(string Name)
    {
        if (stage_num != 0)
        {
            // Names listed here get their text from UpScreenGimmic instead. Every other name goes
            // to the common comment with the stage number, and when stage_num is 0 nothing is
            // created.
            if (Name == "Bg04_Tv" ||
                Name == "Bg06_Clock" ||
                Name == "Bg02_Mirror" ||
                Name == "Bg05_Closet" ||
                Name == "Bg07_Chest")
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
    /// 画面更新
    /// </summary>
    private IEnumerator Hint_Chnage()
    {
        screen_sprt.Change("st15_tv_screen_01");
        screen_sprt.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);

        screen_sprt.Change("st15_tv_screen_02");
        yield return new WaitForSeconds(1f);

        screen_sprt.Change("st15_tv_screen_03");
        yield return new WaitForSeconds(1f);

        screen_sprt.Change("st15_tv_screen_04");
        yield return new WaitForSeconds(1f);

        screen_sprt.gameObject.SetActive(false);
    }
}
