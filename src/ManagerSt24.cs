/*
 * Runs one stage's gimmicks: Start sets the door code and shows the intro, UpScreenGimmic hands
 * out items and swaps the scale sprite by gimmick name, and Bg_InputAction shows the door and the
 * clear text. clear_flg makes the next back press call StageClear, while scale_up marks the scale
 * view as open until back resets it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameExtension;

public class ManagerSt24 : GameManager
{
    private bool clear_flg = false;
    private bool comment_lock = false;

    public GameObject st24_memo;
    public GameObject St24_Toy;
    public GameObject St24_Mouse;
    public GameObject St24_Mouse_dummy;
    public GameObject St24_Deer;
    public SpriteManager st24_scale;
    bool scale_up = false;
    bool scale_lock = false;


    protected override IEnumerator Start()
    {
        UpscreenManager up = manager.upscreen;

        yield return StartCoroutine(base.Start());

        manager.ui.tk2d_collider.SetActive(false);
        bg_input.answer = "6400";

        com.error_text = "St24_Error";

        up.Show("TextUp", "TextUp");
        GimmicText("St24_Intro");


    }

    public override void UpScreenGimmic(string Name)
    {
        base.UpScreenGimmic(Name);

        UpscreenManager up = manager.upscreen;

        ItemManager item = manager.item;
        switch (Name)
        {
            case "St24_Memo":
                item.ItemGet(1, "st24_item_memo", true);
                st24_memo.SetActive(false);
                GimmicText("St24_Memo");
                break;

            case "St24_Toy":
                item.ItemGet(2, "st24_item_toy", true);
                St24_Toy.SetActive(false);
                GimmicText("St24_Toy");
                break;
              
            case "St24_Mouse":
                item.ItemGet(3, "st24_item_mouse", true);
                St24_Mouse.SetActive(false);
                // The dummy mouse is hidden together with the real one so no copy stays visible
                // after pickup.
                St24_Mouse_dummy.SetActive(false);
                GimmicText("St24_Mouse");
                break;

            case "St24_Deer":
                item.ItemGet(4, "st24_item_deer", true);
                St24_Deer.SetActive(false);
                GimmicText("St24_Deer");
                break;
                

            case "St24_Scale":
                GimmicText("St24_Scale");
                // Marks the scale view as open; BackBtnAction later resets the sprite, and until
                // then TextActction skips the St24_Scale comment.
                scale_up = true;
                break;

            case "Up_Scale":

                 // Checks run in order and only the first match applies: holding Item2 shows
                 // sprite 03 with GimmicText argument 2 even if Item3 or Item4 is also held; with
                 // none of them the plain Up_Scale text shows.
                 if (item.item_state.Contains("Item2"))
                 {
                     st24_scale.Change("st24_up_scale_03");
                     GimmicText("Up_Scale", 2);

                 }
                 else if (item.item_state.Contains("Item3"))
                 {
                     st24_scale.Change("st24_up_scale_02");
                     GimmicText("Up_Scale", 4);

                 }
                 else if (item.item_state.Contains("Item4"))
                 {
                     st24_scale.Change("st24_up_scale_04");
                     GimmicText("Up_Scale", 6);
                    
                 }
                 else
                 {
                     GimmicText("Up_Scale");
                 }
                
                 

                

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

        GimmicText("St24_Clear");
        // Set only after the one-second wait and the clear text, so a back press before then does
        // not end the stage.
        clear_flg = true;
        
    }

    public override void TextActction(string eve)
    {
        base.TextActction(eve);

        if (eve.Contains("st24_intro_0"))
        {
            int num;
            // Strips the prefix and parses the rest, e.g. "st24_intro_03" gives 3 and rebuilds
            // "st24_intro_03", while a non-numeric tail leaves num at 0.
            int.TryParse(eve.Replace("st24_intro_0", string.Empty), out num);
            comment.Create("st24_intro_0" + num, 0, "stage");
        }

        else if (eve.Contains("st24_ending_0"))
        {
            int num;
            int.TryParse(eve.Replace("st24_ending_0", string.Empty), out num);
            comment.Create("st24_ending_0" + num, 0, "stage");
        }

        else if (!(eve == "St24_Scale" && scale_up))
        {
            comment.Create(eve, 0, "stage");
        }
        
    }


    public override void BackBtnAction()
    {
        base.BackBtnAction();

        if (clear_flg)
        {
            StageClear();
        }

        if(scale_up)
        {
            st24_scale.Change("st24_up_scale_01");
            // Runs before scale_up is cleared, so a St24_Scale event reaching TextActction before
            // the next line creates no comment.
            GimmicText("St24_Scale", 0);
            scale_up = false;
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


    

}
