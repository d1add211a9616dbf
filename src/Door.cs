/*
 * Opens the stage's door once the clear flag is set, and otherwise shows a complaint line. Start
 * takes the stage number from the scene name and finds the scene objects by name. Flg stores the
 * flag, and the DoorMove coroutine branches on it.
 */
using UnityEngine;
using System.Collections;

public class Door : MonoBehaviour {

    private GameObject Manager;
    private GameObject BtnManager;
    private GameObject ClearObj;
    private CharacterManager CM;
    private bool ClearFlg;

    public tk2dSprite DoorSprite;

    private int StageNo;
	
    void Start () {
        // The number is everything after the first two characters, so a scene name like "xx12"
        // gives 12. A non-numeric tail makes int.Parse throw.
        this.StageNo = int.Parse(Application.loadedLevelName.Substring(2));

        this.Manager = GameObject.Find("Manager");
        this.BtnManager = GameObject.Find("BtnManager");
        this.ClearObj = GameObject.Find("ClearObj");
        this.CM = GameObject.Find("CharacterManager").GetComponent<CharacterManager>();
        this.DoorSprite = GameObject.Find("Door").GetComponent<tk2dSprite>();
	}
	
	/// <summary>
	/// Both branches amount to ClearFlg = clearstat.
	/// </summary>
	public void Flg( bool clearstat ){

		if( !clearstat ){
			this.ClearFlg = false;
        }else if( clearstat ){
			this.ClearFlg = true;
	 	}
 	}

	private IEnumerator DoorMove(){
		
		if( ClearFlg ){

            Singleton<SoundManager>.Instance.PlaySE("ドアが開く音");
            // The door's own collider is switched off, so it cannot be triggered again after
            // opening.
            GetComponent<Collider>().enabled = false;

            if( StageNo == 30 ){
                this.DoorSprite.SetSprite("30_door_open");
            } else {
                this.DoorSprite.SetSprite( "2_door_open" );
            }
			
            if( GameObject.Find("Stage/Bg2/Bg2_Wall/TenkeySS") ){
                GameObject.Find("Stage/Bg2/Bg2_Wall/TenkeySS").SetActive(false);   
            }

            yield return new WaitForSeconds(0.5f);
            // The clear object becomes tappable only after the half-second wait, once the open
            // sprite is showing.
            this.ClearObj.GetComponent<Collider>().enabled = true;
 			
 		}else if( !ClearFlg ){
			CM.CharaFaceChange("serifu_chara_bad");
            this.BtnManager.SendMessage("UpScreen","SerifuUp");
 		}
 	}
}
