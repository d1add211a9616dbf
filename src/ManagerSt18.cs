/*
 * Runs a stage built around two tags and scissors. Taking the scissors adds item slot 1. The first
 * tag taken goes to slot 2 or 3, and taking the second one merges them into slot 4. Cutting the
 * combined tag in its close-up uses up slots 1 and 4 and gives slot 5. Tag positions are recorded
 * at start and restored on the back button after any Tag_Cut_0 close-up. The answer, clear text
 * and StageClear on back follow the same flow as the other stages.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ManagerSt18 : GameManager {

    private bool clear_flg;
    private bool comment_lock;

    public GameObject st18_scissors_dummy;
    public GameObject st18_scissors;
    public GameObject st18_tag_01;
    public GameObject st18_tag_dummy_02;
    public GameObject st18_tag_02;
    /// <summary>
    /// False until the first tag is taken. It decides whether a later tag pick adds a single tag or
    /// builds the combined tag item.
    /// </summary>
    private bool tag_get;
    /// <summary>
    /// Set by any close-up whose name contains Tag_Cut_0. BackBtnAction clears it and moves the
    /// tags back.
    /// </summary>
    private bool tag_up;
    public GameObject[] st18_tags;
    /// <summary>
    /// Fixed at four entries, so st18_tags must have at most four elements or InitTagPosition goes
    /// out of range.
    /// </summary>
    private Vector3[] tags_pos = new Vector3[4];

    protected override IEnumerator Start()
    {
        UpscreenManager up = manager.upscreen;
        yield return StartCoroutine(base.Start());

        //コライダーを非適用にしたいオブジェクトをここに書く
        manager.ui.tk2d_collider.SetActive(false);

        //ステージ情報
        bg_input.answer = "7668";
        com.error_text = "St18_Error";
        up.Show("TextUp", "TextUp");
        GimmicText("St18_Intro", 0);

        // Records the starting positions once, after setup, so each later ResetTagPosition returns
        // the tags to these spots.
        InitTagPosition();
    }

    public override void UpScreenGimmic(string Name)
    {
        base.UpScreenGimmic(Name);
        UpscreenManager up = manager.upscreen;
        ItemManager item = manager.item;

        if (Name.Contains("Tag_Cut_0")) { tag_up = true; }

        //UpScreenGimmic
        switch (Name)
        {
            case "St18_Scissors":
                item.ItemGet(1, "st18_item_scissors", true);
                st18_scissors.SetActive(false);
                st18_scissors_dummy.SetActive(false);
                GimmicText("St18_Scissors", 0);
                break;
            case "St18_Pictures":
                GimmicText("Bg06_Picture", 0);
                break;
            case "St18_Tag_01":
                // First tag picked: it goes to slot 2 and tag_get is set.
                if (!tag_get)
                {
                    item.ItemGet(2, "st18_item_tag_01", true);
                    GimmicText("St18_Tag_01", 0);
                    tag_get = true;
                }
                else
                {
                    // Tag 02 was taken first, so its slot 3 view is disabled and slot 4 receives
                    // the combined tag without the true flag. The close-up then shows the tag just
                    // picked.
                    item.UseItemViewDisable(3);
                    item.ItemGet(4, "st18_item_tag_03", false);
                    up.Show("st18_item_tag_01", "Upscreen");
                    GimmicText("St18_Tag_01", 0);
                }
                st18_tag_01.SetActive(false);
                break;
            case "St18_Tag_02":
                if (!tag_get)
                {
                    item.ItemGet(3, "st18_item_tag_02", true);
                    GimmicText("St18_Tag_02", 0);
                    tag_get = true;
                }
                else
                {
                    // Mirror of the Tag_01 branch: tag 01's slot 2 view is disabled and slot 4
                    // receives the combined tag.
                    item.UseItemViewDisable(2);
                    item.ItemGet(4, "st18_item_tag_03", false);
                    up.Show("st18_item_tag_02", "Upscreen");
                    GimmicText("St18_Tag_02", 0);
                }
                st18_tag_02.SetActive(false);
                st18_tag_dummy_02.SetActive(false);
                break;
            case "Up_Tag_03":
                // item_state is checked as a substring. When it contains Item1, the scissors slot,
                // the cut runs: slots 1 and 4 are disabled, a sound plays and slot 5 is added.
                // Otherwise the tap does nothing here.
                if (item.item_state.Contains("Item1"))
                {
                    item.UseItemViewDisable(1);
                    item.UseItemViewDisable(4);
                    AudioController.Play("st18_scissoring");
                    item.ItemGet(5, "st18_item_tag_04", true);
                    GimmicText("St18_Tag_04", 0);
                }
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
        GimmicText("St18_Clear", 0);
        clear_flg = true;

    }

    public override void TextActction(string eve)
    {
        base.TextActction(eve);
        if (eve.Contains("st18_intro_0"))
        {
            int num;
            int.TryParse(eve.Replace("st18_intro_0", ""), out num);
            comment.Create("st18_intro_0" + num, 0, "stage");
        }
        else if (eve.Contains("st18_ending_0"))
        {
            int num;
            int.TryParse(eve.Replace("st18_ending_0", ""), out num);
            comment.Create("st18_ending_0" + num, 0, "stage");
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
        // Tags are moved back only after a Tag_Cut_0 close-up has been opened, and the flag is
        // cleared so the next back press skips this.
        if (tag_up)
        {
            tag_up = false;
            ResetTagPosition();
        }
    }
    public override void BgAction(int num)
    {
        base.BgAction(num);
    }


    protected override void CommonComments(string Name)
    {
        // Hands the call to the base class with no names excluded.
        base.CommonComments(Name);
    }

    private void InitTagPosition()
    {
        for (int i = 0; i < st18_tags.Length; i++)
        {
            // Uses localPosition, so positions are stored relative to each tag's parent.
            tags_pos[i] = st18_tags[i].transform.localPosition;
        }
    }

    private void ResetTagPosition()
    {
        for (int i = 0; i < st18_tags.Length; i++)
        {
            st18_tags[i].transform.localPosition = tags_pos[i];
        }
    }
}
