/*
 * Moves a search box to two random points and then to a crystal chosen by the static
 * CrystalFoundString, with two cross-hair bars following it. When it settles on that crystal,
 * timed Invoke calls blink and hide the box, grow and blink the crystal and its highlight, set
 * FreeSpins.State to STARTSPIN, and destroy the box. Found crystals collect in the static
 * CrystalFoundobj list, so each later search shows all earlier finds again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SearchingBox : MonoBehaviour 
{
	/// <summary>
	/// Must be "a", "b", "c" or "d" before the third target is picked, about 3 s after Start; each
	/// letter selects one of B1 to B4 and its prefabs.
	/// </summary>
	public static string CrystalFoundString;
	public static List<GameObject> CrystalFoundobj = new List<GameObject>();
	
	private float MoveTime;
	private float randx;
	private float randy;
	private int count;
	private bool searchingdone;
	/// <summary>
	/// Shared by BlinkSearchingBox and BlinkCrystalFound, which each reset it to 0. Their schedules
	/// do not overlap: box blinks end at 1.2 s after arrival, crystal blinks start at 1.3 s.
	/// </summary>
	private int BlinkingCount;
	private GameObject TempCrystalFoundObject;
	

	private GameObject SearchingBkg;
	private GameObject VerticalBar;
	private GameObject HorizontalBar;
	private float verticalYConst;
	private float HorizontalXConst;
	
	//Assigned Crystal Coordinate
	private Vector2 B1 = new Vector2(100, 115);
	private Vector2 B2 = new Vector2(-140, 230);
	private Vector2 B3 = new Vector2(-575, 0);
	private Vector2 B4 = new Vector2(-115, -60);
	
	private GameObject CrystalHilite;
	
	void Start () 
	{	
		
		verticalYConst = 91;
		HorizontalXConst = -282;
		searchingdone = false;
		
		VerticalBar = (GameObject)Instantiate(Resources.Load("VerticalBar"), new Vector3(transform.position.x, verticalYConst, -6), Quaternion.identity);
		HorizontalBar = (GameObject)Instantiate(Resources.Load("HorizontalBar"), new Vector3(HorizontalXConst, transform.position.y, -6), Quaternion.identity);
		
		//Play Crystal Search Sound
		AudioManager.playAquiringTargetSound();
		
		SearchingBkg = GameObject.Find("FSSearchingBackground") as GameObject;
		// Brings the background forward to z -3 during the search; ChangeStateToSpin sends it back
		// to z 4.
		SearchingBkg.transform.position = new Vector3(SearchingBkg.transform.position.x, SearchingBkg.transform.position.y, -3);

		if(CrystalFoundobj.Count > 0)
		{
			foreach(GameObject FoundObj in CrystalFoundobj)
			{
				FoundObj.gameObject.active = true;
			}
		}
	}
	
	void Update () 
	{
		if(!searchingdone)
		{
			// MoveTime is 0 on the first frame and on the frame after each 1.5 s reset. Targets
			// are therefore picked at 0 s and 1.5 s (random) and at 3 s (assigned).
			if(MoveTime == 0 && count < 2)
			{	
				randx = Random.Range(-710f, -170f);
				randy = Random.Range(150f, 302f);
				count++;
			}
			else if(MoveTime == 0 && count == 2)
			{
				count++;
				
				//Go to assigned Crytal Position
				if(CrystalFoundString == "a")
				{		
					randx = B1.x;
					randy = B1.y;
				}
				else if(CrystalFoundString == "b")
				{		
					randx = B2.x;
					randy = B2.y;
				}
				else if(CrystalFoundString == "c")
				{		
					randx = B3.x;
					randy = B3.y;
				}
				else if(CrystalFoundString == "d")
				{		
					randx = B4.x;
					randy = B4.y;
				}
			}
			
			MoveTime += Time.deltaTime;  

			// Each axis steps 200 units a second toward the target and stops within ±5. At 60 fps
			// a step is about 3.3 units, so the box comes to rest in that 10-unit window.
			if(transform.position.x > randx + 5)
				transform.Translate(Vector3.left * 200 * Time.deltaTime);
			else if(transform.position.x < randx - 5)
				transform.Translate(Vector3.right * 200 * Time.deltaTime);	
			
			if(transform.position.y > randy + 5)
				transform.Translate(Vector3.down * 200 * Time.deltaTime);
			else if(transform.position.y < randy - 5)
				transform.Translate(Vector3.up * 200 * Time.deltaTime);	
			
			//Cross Hair Bars
			VerticalBar.transform.position = new Vector3(transform.position.x, verticalYConst, -6);
			HorizontalBar.transform.position = new Vector3(HorizontalXConst, transform.position.y, -6);
			
			// Reaching a random target does nothing. Only arrival at count 3 ends Update's work
			// and starts both timers.
			if(transform.position.x > randx-5 && transform.position.x < randx+5)
			   if(transform.position.y > randy-5 && transform.position.y < randy+5)
			   		if(count == 3)
					{
						searchingdone = true;
						InvokeRepeating("BlinkSearchingBox", 0.3f,0.3f);
						Invoke("CrystalFound", 0.3f);
					}
			
			if(MoveTime >= 1.5f)
			{	
				MoveTime = 0;
			}	
		}
	}	
	
	private void BlinkSearchingBox()
	{
		BlinkingCount++;
		
		if(BlinkingCount <= 3)
		{
			// Calls 1 to 3 turn the box off, on and off again; the fourth call stops the repeat
			// and removes both bars.
			gameObject.active  = !gameObject.active;
 		}	
		else
			{
				CancelInvoke("BlinkSearchingBox");
				gameObject.active = false;
				
				//Destroy Gui Lines
				Destroy(VerticalBar.gameObject);
				Destroy(HorizontalBar.gameObject);
				
				BlinkingCount = 0;
			}
	}	
	
	private void ChangeStateToSpin()
	{
		SearchingBkg.transform.position = new Vector3(SearchingBkg.transform.position.x, SearchingBkg.transform.position.y, 4);
		
		// Hides every crystal found so far until the next search's Start shows them again.
		foreach(GameObject FoundObj in CrystalFoundobj)
		{
			FoundObj.gameObject.active = false;
		}
		
		FreeSpins.State = FreeSpinState.STARTSPIN;
		Destroy(gameObject); 
	}
	
	private void CrystalFound()
	{	
		//Stop Crystal Search Sound
		AudioManager.StopAquiringTargetSound();
		//Play Wild Found Sound
		AudioManager.PlayFSWildFoundSound();

	
		//Show Assigned Crystal
		if(CrystalFoundString == "a")
		{
			TempCrystalFoundObject = (GameObject)Instantiate(Resources.Load("B1CrystalFound"), new Vector3(B1.x, B1.y, transform.position.z), Quaternion.identity);
		}
		else if(CrystalFoundString == "b")
		{
			TempCrystalFoundObject = (GameObject)Instantiate(Resources.Load("B2CrystalFound"), new Vector3(B2.x, B2.y, transform.position.z), Quaternion.identity);
		}
		else if(CrystalFoundString == "c")
		{
			TempCrystalFoundObject = (GameObject)Instantiate(Resources.Load("B3CrystalFound"), new Vector3(B3.x, B3.y, transform.position.z), Quaternion.identity);
		}
		else if(CrystalFoundString == "d")
		{
			TempCrystalFoundObject = (GameObject)Instantiate(Resources.Load("B4CrystalFound"), new Vector3(B4.x, B4.y, transform.position.z), Quaternion.identity);
		}
		
		// iTween then grows x and y from 0.2 to 1 over one second.
		TempCrystalFoundObject.gameObject.transform.localScale = new Vector2(0.2f, 0.2f);
		
		Hashtable args = new Hashtable();
		args.Add("x", 1f);
        args.Add("y", 1f);
        args.Add("time", 1f);
        args.Add("easeType", iTween.EaseType.linear);
        iTween.ScaleTo(TempCrystalFoundObject.gameObject, args);
		
		CrystalFoundobj.Add(TempCrystalFoundObject);
		
		// Starts after CreateCrystalHilite (at 0.8 s) has set CrystalHilite, which
		// BlinkCrystalFound toggles.
		InvokeRepeating("BlinkCrystalFound", 1, 0.3f);	

		Invoke("CreateCrystalHilite", 0.8f);
	}
	
	
	private void CreateCrystalHilite()
	{
		if(CrystalFoundString == "a")
			CrystalHilite = (GameObject)Instantiate(Resources.Load("B1CrystalHilite"));
		else if(CrystalFoundString == "b")
			CrystalHilite = (GameObject)Instantiate(Resources.Load("B2CrystalHilite"));
		else if(CrystalFoundString == "c")
			CrystalHilite = (GameObject)Instantiate(Resources.Load("B3CrystalHilite"));
		else if(CrystalFoundString == "d")
			CrystalHilite = (GameObject)Instantiate(Resources.Load("B4CrystalHilite"));
	}	
	
	private void BlinkCrystalFound()
	{
		BlinkingCount++;
		
		// Four toggles (off, on, off, on) return both objects to their starting state. The fifth
		// call hands off to ChangeStateToSpin 0.5 s later.
		if(BlinkingCount <= 4)
		{
			TempCrystalFoundObject.gameObject.active  = !TempCrystalFoundObject.gameObject.active;
			CrystalHilite.gameObject.active  = !CrystalHilite.gameObject.active;
 		}	
		else
			{
				CancelInvoke("BlinkCrystalFound");
				BlinkingCount = 0;
				Invoke("ChangeStateToSpin", 0.5f);
			}
	}	
}
