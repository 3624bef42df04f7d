using UnityEngine;

public class SkillScoreText : MonoBehaviour 
{
	float speed;
	private float CreatedTime;
	
	void Start () 
	{
		// Fixed at the first frame's deltaTime, so rise speed per frame depends on that frame's
		// length.
		speed = 10 * Time.deltaTime;
	
	}
	
	void Update () 
	{
		CreatedTime += Time.deltaTime;
		transform.Translate(Vector3.up * speed);
		
		//destroy if lived for 2sec
		if(CreatedTime >= 2)
		{
			Destroy(gameObject);
		}
	}
}
