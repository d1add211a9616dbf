using UnityEngine;

public class ParticleManager : MonoBehaviour {
	int ParticleCnt;
	int ParticleOnCnt;
	GameObject[] ParticleObj=new GameObject[10];
	GameObject ParticleCamera;
	public bool ParticleFlg;
	// Use this for initialization
	void Start () {
		ParticleFlg = true;
		ParticleCamera = GameObject.Find("ParticleCamera");
		
	}
	
	// Update is called once per frame
	void Update () {
		if (ParticleFlg && Input.touchCount!=0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				// A new touch resets the counter to 2, so the first move that follows brings it to
				// 3 and spawns an effect right away.
				ParticleCnt = 2;
				PartycleStart();
			}
			if(Input.GetTouch(0).phase == TouchPhase.Moved){
				PartycleStart();
			}
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				ParticleCnt = 0;
			}
		}
	}
	
	void PartycleStart()
	{
		if(ParticleCnt<20)
		{
		ParticleCnt+=1;
		// The counter wraps from 20 back to 1. Because 20 is never kept, the < 20 check above
		// always passes.
		if (ParticleCnt==20){
				ParticleCnt=1;
			}
		// An effect spawns only on every third counted touch event, which limits the particle rate
		// while dragging.
		if (ParticleCnt%3==0)
		{
			ParticleOnCnt+=1;
			// The prefab is positioned before Instantiate, so the clone inherits that position.
			ParticleObj[ParticleOnCnt-1] = (GameObject) Resources.Load("TouchEffect");
			ParticleObj[ParticleOnCnt-1].GetComponent<Renderer>().sortingOrder = 1;
				
				Vector3 TouchPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x,Input.GetTouch(0).position.y, -50));
			
				ParticleObj[ParticleOnCnt-1].transform.position = new Vector3(TouchPoint.x,TouchPoint.y,-50);
			
			
			ParticleObj[ParticleOnCnt-1] = Instantiate(ParticleObj[ParticleOnCnt-1]) as GameObject;
			ParticleObj[ParticleOnCnt-1].GetComponent<ParticleSystem>().startColor = new Color( 0.1f, 0.5f, 0.1f);
			ParticleObj[ParticleOnCnt-1].transform.parent = ParticleCamera.transform;
			// The name index runs 1 to 10 and then wraps, so at most ten effect names are in use
			// at once. Each clone is destroyed itself, as an older clone may still hold its name.
			ParticleObj[ParticleOnCnt-1].name = "TouchEffect"+ParticleOnCnt;    
			ParticleObj[ParticleOnCnt-1].GetComponent<ParticleSystem>().Play();
			Destroy(ParticleObj[ParticleOnCnt-1], ParticleObj[ParticleOnCnt-1].GetComponent<ParticleSystem>().startLifetime);
			if(ParticleOnCnt==10)
			{
				ParticleOnCnt=0;
			}
			
		}
		}
	}
}
