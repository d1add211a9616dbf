/*
 * Tracks a single touch over a collider tagged "Touch" and logs the flick direction. Began records
 * the start point and clears the offset, and Moved updates the offset from that start. Check runs
 * on Ended, or when the ray leaves the tagged collider partway through the gesture.
 */
using UnityEngine;

public class Swipe : MonoBehaviour
{
	public Vector2 start_pos;
	public Vector2 direction_pos;
	public Vector2 end_pos;
	
	public bool cont_flg
    {
        get;
        set;
    }

	private void Update ()
	{
		Processing ();
	}
	
	private void Processing()
	{
		if (Input.touchCount == 1)
		{
		    Touch t = Input.GetTouch(0);
			Ray ray = Camera.main.ScreenPointToRay(t.position);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit, Mathf.Infinity))
			{
				if(hit.collider.tag == "Touch")
				{
					switch(t.phase)
					{
						case TouchPhase.Began:
						cont_flg = true;
						start_pos = t.position;
						direction_pos = Vector2.zero;
	                    break;
		 
			            case TouchPhase.Moved:
			            direction_pos = t.position - start_pos;
			            break;
		 
		                case TouchPhase.Ended:
			            end_pos = t.position;
			            Check();
			            break;
					}
				}else if(cont_flg){
					cont_flg = false;
					Check();
				}
			}
		}
	}
	
	
	private void Check()
	{
		// The larger axis decides the direction. Equal sizes, including a zero offset, log
		// nothing; for example, (30, -80) logs Down.
		if (Mathf.Abs (direction_pos.y) < Mathf.Abs (direction_pos.x))
		{
			if (0 < direction_pos.x)
			{
				Debug.Log ("Flick : Right");
			}else{
				Debug.Log ("Flick : Left");
			}
		}else if(Mathf.Abs (direction_pos.x) < Mathf.Abs (direction_pos.y)){
			if (0 < direction_pos.y)
			{
				Debug.Log ("Flick : Up");
			}else{
			    Debug.Log ("Flick : Down");
			}
		}
	}
}
