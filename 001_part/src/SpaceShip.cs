/*
 * Flies a ship sideways until it leaves the screen. The direction comes from its instance name.
 * When Features.State becomes STOP, the ship spawns one of three explosions and a floating "100"
 * text, adds 100 to Features.BonusSkillScore, and destroys itself.
 */
using UnityEngine;


public class SpaceShip : MonoBehaviour {
    public float minSpeed = 37.00f;
    public float maxSpeed = 1100.00f;

    public float currentSpeed;

    public GameObject Explosion;
	public GameObject Explosion1;
	public GameObject Explosion2;
	private int ExplosionNum;
	
	public bool left;
	private float time;
	
	private GameObject SkillScoreText;
	
	// Use this for initialization
	void Start () 
	{
		// The int overload excludes the upper bound, so the speed is 37 to 249 units a second.
		currentSpeed = Random.Range(37, 250);
	}

	// Update is called once per frame
	void Update () 
	{
		
		float amtToMove = currentSpeed * Time.deltaTime;

		// Clones of SpaceShip1 to SpaceShip4 fly left and are removed past x -800; every other
		// ship flies right and is removed past x 300.
		if(name == "SpaceShip1(Clone)" || name == "SpaceShip2(Clone)" || name == "SpaceShip3(Clone)" || name == "SpaceShip4(Clone)")
		{
			left = true;
			transform.Translate(Vector3.left * amtToMove);
				
			if(transform.position.x < -800)
				Destroy(gameObject);
		}
		else
		{
			left = false;
			transform.Translate(Vector3.right * amtToMove);
					
			if(transform.position.x > 300)
				Destroy(gameObject);
					
		}
			
			
		//When Press Stop Button
		if(Features.State == Features.TotalBlastBonusState.STOP)
		{
			// Gives 1, 2 or 3, since the int overload excludes 4.
			ExplosionNum = Random.Range(1, 4);
			
			switch(ExplosionNum)
			{
				case 1:
				Instantiate(Explosion, gameObject.transform.position, gameObject.transform.rotation);
				break;
				
				case 2:
				Instantiate(Explosion1, gameObject.transform.position, gameObject.transform.rotation);
				break;
					
				case 3:
				Instantiate(Explosion2, gameObject.transform.position, gameObject.transform.rotation);
				break;
					
				case 4:
					break;
			}
			
				SkillScoreText = (GameObject)Instantiate(Resources.Load("TotalBlastBonus/SkillScoreText")
														 , new Vector3(transform.position.x, transform.position.y, transform.position.z-1)
														 , Quaternion.identity);
				
				SkillScoreText.GetComponent<SpriteText>().Text = "100";
				
				// Destroy runs at the end of the frame, so a ship that leaves the bounds on a STOP
				// frame still explodes and scores.
				Features.BonusSkillScore += 100; 
				
				Destroy(gameObject);
				
		}	
	}
}
