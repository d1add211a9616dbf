/*
 * Runs a stage with a typed password and a chained ending. Start sets the door code and intro, and
 * UpScreenGimmic handles the ruler, shows the PC input and sends St25_Input_Check to PassCheck,
 * which compares the text kept by OnChange. After the door opens, back presses step through two
 * flags: clear_flg starts EndingPart, which finally sets clear_flg2, and the next back press then
 * calls StageClear and LastText.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameExtension;

public class ManagerSt25 : GameManager
{
    private bool clear_flg = false;
    private bool clear_flg2 = false;
    private bool comment_lock = false;

    public GameObject st25_ruler;
    public GameObject st25_up_ruler;
    public SpriteManager st25_screen;
    public GameObject st25_check;
    public SpriteManager ed_01;
    public SpriteManager ed_02;


    /// <summary>
    /// Last value from OnChange with trailing whitespace removed; it is null until OnChange runs,
    /// which PassCheck treats as a wrong answer.
    /// </summary>
    private string InputText;
    public UILabel AnswerText;
    /// <summary>
    /// Set once the password matches; afterwards Bg07_PC no longer shows the input label and back
    /// presses no longer hide it.
    /// </summary>
    private bool input_clear = false;

    protected override IEnumerator Start()
    {
        UpscreenManager up = manager.upscreen;
        yield return StartCoroutine(base.Start());


        manager.ui.tk2d_collider.SetActive(false);

        bg_input.answer = "2410";

        com.error_text = "St25_Error";

        up.Show("TextUp", "TextUp");
        GimmicText("St25_Intro");
    }


    public override void UpScreenGimmic(string Name)
    {
        base.UpScreenGimmic(Name);

        UpscreenManager up = manager.upscreen;

        ItemManager item = manager.item;
        switch (Name)
        {
            case "St25_Ruler":
                item.ItemGet(1, "st25_item_ruler", true);
                st25_ruler.SetActive(false);
                GimmicText("St25_Ruler");
                break;

            case "Up_Ruler":
                st25_up_ruler.GetComponent<SpriteManager>().Change("st25_up_ruler_02");
                // Disabling the collider keeps the opened ruler from being hit again.
                st25_up_ruler.GetComponent<Collider>().enabled = false;
                GimmicText("Up_Ruler");
                break;

            case "Bg07_PC":
                if(!input_clear)
                {
                    AnswerText.gameObject.SetActive(true);
                    GimmicText("Bg07_PC");
                }
                else
                {
                    // Password already solved: the input is skipped and 6 is passed to GimmicText
                    // instead.
                    GimmicText("Bg07_PC", 6);
                }
                

                break;

            case "St25_Input_Check":
                PassCheck();
                break;




            default:
                break;
        }
    }

    protected override IEnumerator Bg_InputAction()
    {
        UIManager ui = manager.ui;
        UpscreenManager up = manager.upscreen;

        com.bg01_door.SetActive(true);
        up.Close();
        ui.Screen_Lock(false);

        yield return new WaitForSeconds(1);

        up.Show("TextUp", "TextUp");

        GimmicText("St25_Clear");
        clear_flg = true;
    }

    



    public override void TextActction(string eve)
    {
        base.TextActction(eve);

        if (eve.Contains("st25_intro_0"))
        {
            int num;
            int.TryParse(eve.Replace("st25_intro_0", string.Empty), out num);
            comment.Create("st25_intro_0" + num, 0, "stage");
        }

        else if (eve.Contains("st25_ending_0"))
        {
            int num;
            int.TryParse(eve.Replace("st25_ending_0", string.Empty), out num);
            comment.Create("st25_ending_0" + num, 0, "stage");
        }

        else
        {
            comment.Create(eve, 0, "stage");
        }
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();

        // Both checks run on the same press, but clear_flg2 is set only after EndingPart's three
        // one-second waits, so the first press after the door opens starts the ending and a press
        // at least three seconds later clears the stage.
        if (clear_flg)
        {
            // Started by name, so renaming EndingPart breaks this call with no compile error, only
            // a failed lookup at run time.
            StartCoroutine("EndingPart");
        }
        if(clear_flg2)
        {
            StageClear();
            StartCoroutine("LastText");
        }


        if(!input_clear)
        {
            AnswerText.gameObject.SetActive(false);
        }
        

    }

    public override void BgAction(int num)
    {
        base.BgAction(num);
    }


    protected override void CommonComments(string Name)
    {
        base.CommonComments(Name);


    }

    public void OnChange(string text)
    {
        // Trims only trailing newline, ASCII space and full-width space, e.g. "abc \n" becomes
        // "abc"; leading spaces stay and make the match fail.
        InputText = text.TrimEnd('\n', ' ', '　');
    }

    public void PassCheck()
    {
        if (InputText == "620966")
        {
            AnswerText.gameObject.SetActive(false);
            st25_check.SetActive(false);
            st25_screen.Change("st25_up_screen");
            GimmicText("Bg07_PC", 2);
            input_clear = true;

        }
        else
        {
            // A wrong entry empties both the stored text and the visible label so the next try
            // starts blank.
            InputText = string.Empty;
            AnswerText.text = InputText;
            GimmicText("Bg07_PC", 4);
        }
    }

    /// <summary>
    /// アトロクオリアの最後のギミック。
    /// </summary>
    IEnumerator EndingPart()
    {
        UpscreenManager up = manager.upscreen;
        // Clearing clear_flg at once keeps back presses during the waits from restarting EndingPart.
        clear_flg = false;
        ed_01.Change("ed_bg_01");
        ed_02.Change("ed_bg_02");

        manager.ui.Screen_Lock(false);
        yield return new WaitForSeconds(1);

        // Two right moves a second apart, each followed by unlocking the screen, then one more
        // wait before the flag and text.
        manager.btn.PreRightMove();
        manager.ui.Screen_Lock(false);

        yield return new WaitForSeconds(1);

        manager.btn.PreRightMove();
        manager.ui.Screen_Lock(false);
        yield return new WaitForSeconds(1);

        clear_flg2 = true;

        up.Show("TextUp", "TextUp");

        GimmicText("St26_Intro");
    }

    IEnumerator LastText()
    {
        // Creates three closing comments two seconds apart, so the last appears four seconds after
        // the call.
        comment.Create("st26_intro_16", 0, "stage");
        yield return new WaitForSeconds(2);
        comment.Create("st26_intro_17", 0, "stage");
        yield return new WaitForSeconds(2);
        comment.Create("st26_intro_18", 0, "stage");

    }


}
