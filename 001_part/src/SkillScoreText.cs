using UnityEngine;

public class SkillScoreText : MonoBehaviour 
{
	float speed;
	private float CreatedTime;
	
	void Start () 
	{
		// Units a second; Update scales it by each frame's length.
		speed = 10;
	
	}
	
	void Update () 
	{
		CreatedTime += Time.deltaTime;
		transform.Translate(Vector3.up * speed * Time.deltaTime);
		
		//destroy if lived for 2sec
		if(CreatedTime >= 2)
		{
			Destroy(gameObject);
		}
	}
}
