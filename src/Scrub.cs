/*
 * Fades a sprite as the player rubs it. The drag offset from the press point is measured while the
 * ray under the cursor hits a collider tagged "Touch". Each such drag frame moves the alpha of
 * this sprite, and of every dummy, toward zero. Once alpha is below 0.2, the GameManager gets a
 * ScrubAfter message, and it gets it again on each later drag frame.
 */
using UnityEngine;

public class Scrub : MonoBehaviour {
	
	public GameManager manager;
    public SpriteRenderer[] dummys;
	private Vector3 start_pos;
	private Vector3 direction_pos;
	
	private void OnMouseDown()
	{
		start_pos = Input.mousePosition;
	}
	
	private void OnMouseDrag()
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(ray,out hit, Mathf.Infinity))
		{
			if(hit.collider.tag == "Touch")
			{
				direction_pos = Input.mousePosition - start_pos;
				ScrubAction();
			}
		}
	}

    private void ScrubAction()
    {
        SpriteRenderer this_sp = this.GetComponent<SpriteRenderer>();

        // Only offsets beyond 50 pixels count, and x is checked before y, so a diagonal drag uses
        // its horizontal part. The lerp step is 0.0005 per pixel: 200 pixels gives t = 0.1, so
        // alpha goes 1.0 to 0.9, then 0.81 on the next frame. A drag of 2000 pixels or more clamps
        // t to 1 and clears alpha at once.
        if (direction_pos.x > 50)
        {
            float alpha = Mathf.Lerp(this_sp.color.a, 0, direction_pos.x * 0.0005f);
            this_sp.SetColor(alpha);
            // The dummies copy this sprite's new alpha rather than fading from their own.
            for (int i = 0; i < dummys.Length; i++)
            {
                dummys[i].SetColor(alpha);
            }
        }
        else if (direction_pos.x < -50)
        {
            float alpha = Mathf.Lerp(this_sp.color.a, 0, direction_pos.x * -0.0005f);
            this_sp.SetColor(alpha);
            for (int i = 0; i < dummys.Length; i++)
            {
                dummys[i].SetColor(alpha);
            }
        }
        else if (direction_pos.y > 50)
        {
            float alpha = Mathf.Lerp(this_sp.color.a, 0, direction_pos.y * 0.0005f);
            this_sp.SetColor(alpha);
            for (int i = 0; i < dummys.Length; i++)
            {
                dummys[i].SetColor(alpha);
            }
        }
        else if (direction_pos.y < -50)
        {
            float alpha = Mathf.Lerp(this_sp.color.a, 0, direction_pos.y * -0.0005f);
            this_sp.SetColor(alpha);
            for (int i = 0; i < dummys.Length; i++)
            {
                dummys[i].SetColor(alpha);
            }
        }

        if (this_sp.color.a < 0.2f)
        {
            manager.SendMessage("ScrubAfter", SendMessageOptions.DontRequireReceiver);
        }
    }
}
