/*
 * Runs a timed shooting bonus round, then a pick-em prize stage and a credit rack-up, as a
 * per-frame state machine in Update. The machine is keyed on the static State and is active only
 * while Game.State is BONUS. Stages hand off through Invoke timers, FadeSprite completion
 * callbacks and coroutines that set State or flags Update polls, while iTween moves animate the
 * screens. Touch input spawns growing photons during INSTRUCTION, COUNTING and START, and shot and
 * ship counters feed a skill score that may be posted as XML to a challenge service. ResetBG
 * clears the shared statics and returns State to NONE for the next round.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System;
using System.Text;

public class Features : MonoBehaviour {

	/// <summary>
	/// Cached in Start from the "Game" object; its Credits, BetPerLine and NoOfLines set the prize
	/// size and the rack-up.
	/// </summary>
	GameData gameData;

	/// <summary>
	/// Stages in the order Update normally walks them: NONE, INSTRUCTION, COUNTING, START, STOP,
	/// LEADERBOARDDISPLAY, LEADERBOARDDISPLAY_A, PICKEMLAUNCH, PICKEM, PICKEMDONE, CREDITSRACKING,
	/// COMPLETED, IDLE, after which ResetBG sets NONE again. PICKEMLAUNCH, PICKEMDONE and IDLE do
	/// nothing in Update; they only hold the machine while timers run.
	/// </summary>
	public enum TotalBlastBonusState {
		NONE,
		INSTRUCTION,
		COUNTING,
		START,
		STOP,
		LEADERBOARDDISPLAY,
		LEADERBOARDDISPLAY_A,
		PICKEMLAUNCH,
		PICKEM,
		PICKEMDONE,
		CREDITSRACKING,
		COMPLETED,
		IDLE
	}
	/// <summary>
	/// Static, so every Features instance and any class reading Features.State share one stage;
	/// Start forces it back to NONE.
	/// </summary>
	static TotalBlastBonusState state = TotalBlastBonusState.NONE;
	public static TotalBlastBonusState State {
		get { return state; }
		set { state = value; }
	}
	
	GameObject BonusGameIdeck;
	GameObject PaysBtn;
	GameObject CloseButton;
	GameObject ShockWave;
	GameObject RedPlanet;
	GameObject PurplePlanet;
	GameObject GreenPlanet;
	GameObject GreenPlanetMoon;

	/// <summary>
	/// Seconds left in the shooting stage; START counts it down each frame and resets it to 45 when
	/// it reaches zero.
	/// </summary>
	private float BonusTime = 45f;
	float initProviewZpos;
	float DelayTime;
	int InstructionPhotonCount;
	/// <summary>
	/// Prefab cloned for each player touch; InstructionPhoton is the one fired by the demo in the
	/// instruction sequence.
	/// </summary>
	public GameObject ManualPhoton;
	public GameObject InstructionPhoton; 

	public GameObject Photon;
	private Vector3 initPos;
	private Vector3 initPosBonus;
	private Vector3 photonPos;

	/// <summary>
	/// Photons still held by a finger, at most two. Each is named after its touch fingerId so
	/// GetPhotonTouchObject can match it, and it leaves the list when that touch ends or is
	/// cancelled.
	/// </summary>
	List<GameObject> objPhoton = new List<GameObject>();
	GameObject TocuhObject;
	GameObject objPhoton1;
	GameObject objPhoton2;
	GameObject Mask;
	Photon photon;

	public GameObject Three;
	public GameObject Two;
	public GameObject One;
	public GameObject Fire;

	//Screen2 Instruction
	GameObject InstructionScreen2;
	GameObject InstructionScreen2Back;
	GameObject Rookie;
	GameObject Veteran;
	GameObject Ace;
	GameObject InstructionScreen2Comp1;
	GameObject InstructionScreen2Comp2;
	GameObject InstructionScreen2Comp3;

	//Credits Racking Screen

	GameObject CreditsRacking;
	GameObject CreditsRackingLeftDoor;
	GameObject CreditsRackingRightDoor;
	GameObject CreditsRackingBkg;

	public float ShipTime = 0;
	public float PhotonTime = 0;
	public float photonStayTime = 0;
	private int GoldCoinCount = 0;

	//Delegates
	EZAnimation.CompletionDelegate DelDestroyNumbers;

	GameObject InstructionLeftHand;
	GameObject InstructionRightHand; 
	GameObject InstructionLeftHandBig; 
	GameObject InstructionRightHandBig; 

	public GameObject SpaceShip1;
	public GameObject SpaceShip2;
	public GameObject SpaceShip3;
	public GameObject SpaceShip4;
	public GameObject SpaceShip5;
	public GameObject SpaceShip6;
	public GameObject SpaceShip7;
	public GameObject SpaceShip8;
	/// <summary>
	/// Reallocated with 30 slots before each pick-em launch; the index is the launch order, which
	/// is also the ShipNum given to each ship and the value PickemTouch receives.
	/// </summary>
	public GameObject[] PickemShips;
	/// <summary>
	/// Last ship roll from GenerateShips, 1 to 8: values up to 4 enter from x 500, the rest from x
	/// -1000.
	/// </summary>
	public int leftOrright = 0;
	public int InstructionScreen1Compscount = 1;
	private float x; 
	private float y;
	private float z; 

	//Variables for Screen transition
	bool InstructionTime = false;
	/// <summary>
	/// Countdown flags: each numeral is marked created in CountNumbers and marked destroyed by
	/// DestroyNumbers once its fade ends; ResetVars clears them all at time-out.
	/// </summary>
	bool ThreeCreated = false;
	bool ThreeDestroyed = false;
	bool Twocreated = false;
	bool TwoDestroyed = false;
	bool OneCreated = false;
	bool OneDestroyed = false;
	bool FireCreated = false;
	bool FireDestroyed = false;
	bool InstructionScreenCreated = false;
	/// <summary>
	/// Keeps the NONE case from starting the base-game slide again on every frame; ResetVars clears
	/// it for the next round.
	/// </summary>
	bool moveDownCalled = false;
	bool PhotonGenerated = false;
	bool photonLeft = false;
	bool CreditsRackScreenCreated = false;

	//Variables for Scoreboard displays
	SpriteText txtTimeScoreBoard;
	SpriteText txtSkillScoreBoard;
	/// <summary>
	/// Static skill score for the current round; NONE zeroes it and the three score lines use it as
	/// their base. TotalBonusSkillScore adds the accuracy and ship bonuses in ChangeState and is
	/// cleared only by ResetBG.
	/// </summary>
	public static int BonusSkillScore = 0;
	public static int TotalBonusSkillScore = 0;
	public float Accuracy = 0.0f;
	public float ShipsPercentage = 0.0f;			//To Calculate the percentage of ships destroyed
	/// <summary>
	/// Value the skill-score counter last reached, so each new RackCredits run counts on from there
	/// instead of from zero.
	/// </summary>
	int lastSkillScore = 0;
	bool isSkillScoreRackingRunning = false;

	
	#region Pickem Variables

	public bool PickEmDone = false;
	int PickemCount = 0;
	/// <summary>
	/// Award per pick in credits, one slot per possible pick (12 at most), with -1 marking an
	/// unused slot. pickemFlyShips holds, per pick, how many extra ships vanish along with it.
	/// </summary>
	private int[] PickemAwardList = {-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1}; 
	private int[] pickemFlyShips = {-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1}; 
	GameObject PickemPrizeImage;

	//Variables for RollUp screen
	bool doRollup = false;
	GameObject CreditsRackUpText;
	GUIText txtWinCredits;
	GUIText txtCredits;
	/// <summary>
	/// Seconds spent in CREDITSRACKING; a mouse press can cut the rack-up short only after 4 s.
	/// </summary>
	float RollupWait;
	#endregion

	#region Drag and drop
	private Vector3 offset;
	private Vector3 screenPoint;
	#endregion

	//Variables for Shooter ScoreBoard display
	GameObject ShooterMid;
	GameObject ShooterTop;
	GameObject ShooterBot;
	GameObject ShooterScore;
	GameObject Shooter1Text;
	GameObject Shooter2Text;
	GameObject Shooter3Text;
	GameObject ShooterTotal;
	GameObject Shooter1CreditsText;
	GameObject Shooter2CreditsText;
	GameObject Shooter3CreditsText;
	GameObject ShooterTotalCreditsText;
	float ShooterScoreDisplayDelay = 0.0f;
	bool shooterScore1Created = false;
	bool shooterScore2Created = false;
	bool shooterScore3Created = false;
	bool shooterScore4Created = false;

	bool ShieldReadySoundPlayed = false;
	
	/// <summary>
	/// Shot and ship tallies shared statically; ChangeState turns them into accuracy and ship
	/// percentages, and ResetBG zeroes them. In this class only ShipsReleased is incremented, once
	/// per ship spawned.
	/// </summary>
	public static int PhotonsReleased = 0;
	public static int PhotonHit = 0;
	public static int ShipsReleased = 0;
	public static int ShipsDestroyed = 0;

	GameObject FadedShip;
	iDeck iDeck;

	Vector3 leftPos;
	Vector3 RightPos;

	/// <summary>
	/// Shared scale for the shockwave in STOP and for ShooterMid in the scoreboard stages;
	/// ChangeState resets both to 1 between them.
	/// </summary>
	float scaleX = 1.0f, scaleY = 1.0f;
	float LeaderBoardDisplayTime = 0.0f;
	string WinText;
	string CreditsText;
	//LeaderBoard DirectObjects
	MayanTreasures.Paytable.SubmitScoreRequest _submitScoreRequest;
	MayanTreasures.Paytable.SubmitScoreResponse _submitScoreResponse;
	/// <summary>
	/// Submission outcome: ScoreSubmitResponseGot says an answer or a final failure has arrived,
	/// ScoreSubmitted whether it succeeded. LEADERBOARDDISPLAY_A waits on the first and shows
	/// SubmitScoreErrorText for up to 3 s when the second is false.
	/// </summary>
	bool ScoreSubmitted = false;
	string SubmitScoreErrorText = "";
	/// <summary>
	/// Retries used by WaitForRequest after a transport error; three are allowed.
	/// </summary>
	int tryCount = 0;
	GameObject SubmitScoreErrorTextobj;
	float SubmitScoreErrorDisplayTime = 0.0f;
	bool LeaderBoardDestroyed = false;
	bool ScoreSubmitResponseGot = false;
	GameObject LeaderBoardobj;
	bool LeaderBoardCreated = false;

	/// <summary>
	/// Public static hand-off: LEADERBOARDDISPLAY_A starts the pick-em only once this is true, and
	/// sets it itself when no challenge leaderboard is shown.
	/// </summary>
	public static bool LeaderBoardisDestroyed = false;  

	//Variables for Pickem Game
	public List<int> RandomPickemList;
	public List<Vector2> PickemShipPositions;
	
	/// <summary>
	/// Prize total: first the weighted table value, then that value times bet per line and lines;
	/// RackBonusCredits pays this amount.
	/// </summary>
	public int PlayCredits;
	
	/// <summary>
	/// How many ships the player may pick, 5 to 12, set by CalculatePickemAmounts; pickCounts
	/// counts the picks made so far.
	/// </summary>
	int numPicks = 0;
	public int pickCounts;
	GameObject[] BonusCredits;
	GameObject BonusBlast;
	GameObject Swirl;
	private bool RookieCreated;
	private bool AceCreated;
	private bool VeteranCreated;

	/// <summary>
	/// Reused iTween argument table for the base-game slide; cleared before each use.
	/// </summary>
	Hashtable ht = new Hashtable();


	// Use this for initialization
	void Start () {
		// Caches scene objects by name. Each named object must exist when Start runs, since the
		// GetComponent calls chained on Find would fail on a missing one.
		State = TotalBlastBonusState.NONE;
		BonusGameIdeck = GameObject.Find("iDeckBonus");
		PaysBtn = GameObject.Find("PaysBtn");
		CloseButton = GameObject.Find("CloseButton");
		ShooterScore = GameObject.Find("ShooterScore");
		PickemPrizeImage = GameObject.Find("PickemPrizeImage");

		//Delegates
		DelDestroyNumbers = DestroyNumbers;

		// The score texts are cached once; Update and RackCredits write them throughout the round.
		txtTimeScoreBoard = GameObject.Find("txtTimeScoreBoard").GetComponent<SpriteText>();
		txtSkillScoreBoard = GameObject.Find("txtSkillScoreBoard").GetComponent<SpriteText>();
		txtCredits = GameObject.Find("txtCredits").GetComponent<GUIText>();
		txtWinCredits = GameObject.Find("txtWinCredits").GetComponent<GUIText>();

		FadedShip = GameObject.Find ("FadedShip");

		BonusTime = 45;
        
		gameData = GameObject.Find("Game").GetComponent<GameData>();
		
		// The SkillScoreText prefab is instantiated once and not kept in a field.
		Instantiate(Resources.Load("TotalBlastBonus/SkillScoreText"));
		this.iDeck = (iDeck)FindObjectOfType(typeof(iDeck));
		// leftPos is the screen position of the iDeckBonus left edge (its x minus half its sprite
		// width). Together with RightPos, taken from the hidden marker, it bounds the x band where
		// a touch may start or drag a photon.
		leftPos = Camera.main.WorldToScreenPoint(new Vector3(BonusGameIdeck.transform.position.x - BonusGameIdeck.GetComponent<PackedSprite>().width/2, BonusGameIdeck.transform.position.y, BonusGameIdeck.transform.position.z));
			RightPos = GameObject.Find("HiddenIdeckRightPos").GetComponent<Transform>().position;
			RightPos = Camera.main.WorldToScreenPoint(RightPos);
		Vector3 screenPos1 = GameObject.Find("SkillScoreBoard").GetComponent<Transform>().position;
		Vector3 screenPos2 = GameObject.Find("TimeScoreBoard").GetComponent<Transform>().position;
		// Puts each score text 7 units above its board, at z -4 in front of it.
		txtSkillScoreBoard.transform.position = new Vector3(screenPos1.x, screenPos1.y + 7, -4);
		txtTimeScoreBoard.transform.position = new Vector3(screenPos2.x, screenPos2.y + 7, -4);
	}
	
	/// <summary>
	/// Returns the held photon named after fingerID, or null when none matches or the match was
	/// already released (mouseLeft). While scanning it drops entries that were destroyed or lost
	/// their PackedSprite, stepping i back so the next element is not skipped. It also leaves the
	/// Photon it inspected in the photon field.
	/// </summary>
	GameObject GetPhotonTouchObject(int fingerID) {
		if (objPhoton != null) {
			for (int i = 0; i < objPhoton.Count; i++) {
				if (objPhoton[i] != null && objPhoton[i].GetComponent<PackedSprite>() != null) {
					if (objPhoton[i].gameObject.name == fingerID.ToString()) {
						photon = (Photon)objPhoton[i].gameObject.GetComponent("Photon");
						if (!photon.mouseLeft)
							return objPhoton[i];
					}
				} else {
					objPhoton.RemoveAt(i);
					i--;
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Unity calls this while the mouse drags over this object's collider. While objPhoton1 exists
	/// and is unreleased, it follows the pointer at z -4, but only inside the screen box y above 15
	/// up to 105 and x 25 to 775.
	/// </summary>
	void OnMouseDrag(){
		if (objPhoton1 != null && !objPhoton1.GetComponent<Photon>().mouseLeft) {
			if (Input.mousePosition.y <= 105 && Input.mousePosition.y > 15) {
				if (Input.mousePosition.x > 25 && Input.mousePosition.x < 775) {
					Vector3 ScreenAxis = new Vector3(Input.mousePosition.x, Input.mousePosition.y, objPhoton1.transform.position.z);
					Vector3 PosAxis = Camera.main.ScreenToWorldPoint(ScreenAxis);
					objPhoton1.transform.position = new Vector3(PosAxis.x, PosAxis.y, -4);
				}
			}
		}
	}

	// Update is called once per frame
	void Update () {
	// Nothing here runs outside the base game's BONUS state, so the shared State can sit at NONE
	// between bonuses without acting.
	if (Game.State != GameState.BONUS)
			return;
		
		switch(State)
		{
		// NONE resets the round's score every frame until MoveBaseGameDown, guarded by
		// moveDownCalled, starts the slide; TransitToBonusScreen then moves on to INSTRUCTION.
		case TotalBlastBonusState.NONE:
			BonusSkillScore = 0;
			lastSkillScore = 0;
			PickEmDone = false;
			if (!moveDownCalled)
			{
                Mask = GameObject.Find("Frame_Mask");
				// Mask is pushed back to z 2 for the bonus; ResetBG returns it to -0.5.
				Mask.transform.position = new Vector3(Mask.transform.position.x, Mask.transform.position.y, 2);
				MoveBaseGameDown();
			}
			break;

		// ShowInstructions creates the demo only once. TransitToBonusScreen sets InstructionTime
		// and ChangeStatetoStart clears it at the end of the demo chain, so the block below runs
		// once per round: it removes the demo screens and schedules COUNTING 1 s later.
		case TotalBlastBonusState.INSTRUCTION:
			ShowInstructions();
			if(!InstructionTime)
			{
				Destroy(InstructionScreen2.gameObject);
				Destroy(InstructionScreen2Back.gameObject);
				Destroy(InstructionScreen2Comp3.gameObject);
				InstructionPhotonCount = 0;
				Invoke("ChangeStatetoCounting",1.0f);
				InstructionTime = true;		//Once a round
			}
			
			// Only the first two touches are read, matching the limit of two held photons.
			for (int i = 0; i < Input.touchCount; i++){ 
                if(i > 1)
                    break;
                Touch touch = Input.GetTouch(i);
			
				Vector2 touchPosition = touch.position;
				// A new touch spawns a photon only inside the firing band: screen y above 15 up to
				// 105, and x between 25 px right of the iDeck left edge and RightPos.
				if(touch.phase == TouchPhase.Began && (touchPosition.y <= 105 && touchPosition.y > 15) && (touchPosition.x > leftPos.x + 25 && touchPosition.x < RightPos.x)) {
					photonPos.x = touchPosition.x;
					photonPos.y = touchPosition.y;
					// The same vector is used both as the spawn position and as the
					// EZScreenPlacement screen position.
					photonPos.z = 36;
					if (objPhoton.Count < 2) {
						// The local shadows the list field, so the add below goes through this.
						GameObject objPhoton = (GameObject)Instantiate(ManualPhoton, photonPos, Quaternion.identity);
						objPhoton.GetComponent<EZScreenPlacement>().screenPos = photonPos;
						objPhoton.GetComponent<PackedSprite>().width = 20;
						objPhoton.GetComponent<PackedSprite>().height = 20;
						objPhoton.GetComponent<Rigidbody>().mass = 10;
						// Naming the photon after fingerId is how later frames find it again.
						objPhoton.gameObject.name = touch.fingerId.ToString();
						
						this.objPhoton.Add(objPhoton);
					}
				}		
				
				// Runs for every phase, so a held photon grows each frame: width and height rise
				// 2.5 while width is at most 120, the collider radius follows at a quarter of the
				// width, and mass rises 4. Starting from 20 px, growth stops after 41 frames at
				// 122.5 px and mass 174.
				TocuhObject = GetPhotonTouchObject(touch.fingerId);
				if (TocuhObject != null ){
					if (TocuhObject.GetComponent<PackedSprite>() != null && TocuhObject.GetComponent<PackedSprite>().width <= 120) {
						TocuhObject.GetComponent<PackedSprite>().width += 2.5f;
						TocuhObject.GetComponent<PackedSprite>().height += 2.5f;
						TocuhObject.GetComponent<SphereCollider>().radius = TocuhObject.GetComponent<PackedSprite>().width * 0.25f;
						TocuhObject.GetComponent<Rigidbody>().mass += 4;
					}
					// Dragging moves the photon only while the touch stays in the band; outside it
					// the photon stays where it was.
					if(touch.phase == TouchPhase.Moved && TocuhObject.GetComponent<PackedSprite>() != null && !TocuhObject.GetComponent<Photon>().mouseLeft && (touchPosition.y <= 105 && touchPosition.y > 15) && (touchPosition.x > leftPos.x + 25 && touchPosition.x < RightPos.x)) {
						Vector3 PosAxis = Camera.main.ScreenToWorldPoint(touchPosition);
						TocuhObject.transform.position = new Vector3 (PosAxis.x, PosAxis.y, -4);
					}
					
					// Cancelled and ended touches both release the photon: it leaves the list and
					// mouseLeft is set, after which GetPhotonTouchObject no longer returns it.
					if (touch.phase == TouchPhase.Canceled && TocuhObject.GetComponent<PackedSprite>() != null) {
						objPhoton.Remove(TocuhObject);
						
						photon = (Photon)TocuhObject.gameObject.GetComponent("Photon");
						photon.mouseLeft = true;
					}
					
					if(touch.phase == TouchPhase.Ended && TocuhObject.GetComponent<PackedSprite>() != null) {
						objPhoton.Remove(TocuhObject); 
						photon = (Photon)TocuhObject.gameObject.GetComponent("Photon");
						photon.mouseLeft = true;
					}
				}
			}
			break;
		// COUNTING plays the 3-2-1-Fire countdown while ships already start spawning, one per
		// second; touch handling matches INSTRUCTION.
		case TotalBlastBonusState.COUNTING:
			CountNumbers();
			ShipTime += Time.deltaTime;
			// ShipTime keeps its leftover between frames and into START, so the spawn rhythm
			// continues without a reset.
			if(ShipTime >= 1.0f) {
				ShipTime = 0;
				GenerateShips();
				ShipsReleased++;
           	}
			
			for (int i = 0; i < Input.touchCount; i++){ 
                if(i > 1)
                    break;
                Touch touch = Input.GetTouch(i);
			
				Vector2 touchPosition = touch.position;
				if(touch.phase == TouchPhase.Began && (touchPosition.y <= 105 && touchPosition.y > 15) && (touchPosition.x > leftPos.x + 25 && touchPosition.x < RightPos.x)) {
					photonPos.x = touchPosition.x;
					photonPos.y = touchPosition.y;
					photonPos.z = 36;
					if (objPhoton.Count < 2) {
						GameObject objPhoton = (GameObject)Instantiate(ManualPhoton, photonPos, Quaternion.identity);
						objPhoton.GetComponent<EZScreenPlacement>().screenPos = photonPos;
						objPhoton.GetComponent<PackedSprite>().width = 20;
						objPhoton.GetComponent<PackedSprite>().height = 20;
						objPhoton.GetComponent<Rigidbody>().mass = 10;
						objPhoton.gameObject.name = touch.fingerId.ToString();
						
						this.objPhoton.Add(objPhoton);
					}
				}		
				
				TocuhObject = GetPhotonTouchObject(touch.fingerId);
				if (TocuhObject != null ){
					if (TocuhObject.GetComponent<PackedSprite>() != null && TocuhObject.GetComponent<PackedSprite>().width <= 120) {
						TocuhObject.GetComponent<PackedSprite>().width += 2.5f;
						TocuhObject.GetComponent<PackedSprite>().height += 2.5f;
						TocuhObject.GetComponent<SphereCollider>().radius = TocuhObject.GetComponent<PackedSprite>().width * 0.25f;
						TocuhObject.GetComponent<Rigidbody>().mass += 4;
					}
					if(touch.phase == TouchPhase.Moved && TocuhObject.GetComponent<PackedSprite>() != null && !TocuhObject.GetComponent<Photon>().mouseLeft && (touchPosition.y <= 105 && touchPosition.y > 15) && (touchPosition.x > leftPos.x + 25 && touchPosition.x < RightPos.x)) {
						Vector3 PosAxis = Camera.main.ScreenToWorldPoint(touchPosition);
						TocuhObject.transform.position = new Vector3 (PosAxis.x, PosAxis.y, -4);
					}
					
					if (touch.phase == TouchPhase.Canceled && TocuhObject.GetComponent<PackedSprite>() != null) {
						objPhoton.Remove(TocuhObject);
						
						photon = (Photon)TocuhObject.gameObject.GetComponent("Photon");
						photon.mouseLeft = true;
					}
					
					if(touch.phase == TouchPhase.Ended && TocuhObject.GetComponent<PackedSprite>() != null) {
						objPhoton.Remove(TocuhObject); 
						photon = (Photon)TocuhObject.gameObject.GetComponent("Photon");
						photon.mouseLeft = true;
					}
				}
			}
			break;
		// START is the timed round. Ships spawn each second, rank badges appear as ShipsDestroyed
		// crosses 5, 15 and 30, and photons may now grow to 180 px.
		case TotalBlastBonusState.START:
			BonusTime -= Time.deltaTime;

			ShipTime += Time.deltaTime;
			PhotonTime += Time.deltaTime;

			// Shows the remaining time with one decimal, e.g. 12.34 as 12.3.
			txtTimeScoreBoard.Text = String.Format("{0:0.0}", BonusTime);
			if(ShipTime >= 1.0f) {
				ShipTime = 0;
				GenerateShips();
				ShipsReleased++;
           	}
			
			// Each rank appears once per round, with its flag cleared by ResetVars at the end.
			// Each step also moves and resizes the FadedShip marker.
			if(ShipsDestroyed >= 5 && !RookieCreated) {
				RookieCreated = true;
				AudioManager.PlayTotalBoxSound();
				GameObject.Find("RookieText").GetComponent<SpriteText>().Text = "";
				FadedShip.transform.position = new Vector3(-330,340,-3f);
				FadedShip.GetComponent<PackedSprite>().width = 88;
				FadedShip.GetComponent<PackedSprite>().height = 36;
				Rookie = (GameObject) Instantiate (Resources.Load("TotalBlastBonus/Rookie"));
			}
			
			if(ShipsDestroyed >= 15 && !VeteranCreated) {
				VeteranCreated = true;
				AudioManager.PlayTotalBoxSound();
				FadedShip.transform.position = new Vector3(-210,340,-3f);
				FadedShip.GetComponent<PackedSprite>().width = 132;
				FadedShip.GetComponent<PackedSprite>().height = 54;
				GameObject.Find("VeteranText").GetComponent<SpriteText>().Text = "";
				Veteran = (GameObject) Instantiate (Resources.Load("TotalBlastBonus/Veteran"));
			}
			
			if(ShipsDestroyed >= 30 && !AceCreated) {
				AceCreated = true;
				AudioManager.PlayTotalBoxSound();
				FadedShip.transform.position = new Vector3(-330,340,4f);
				FadedShip.GetComponent<PackedSprite>().width = 44;
				FadedShip.GetComponent<PackedSprite>().height = 18;
				GameObject.Find("AceText").GetComponent<SpriteText>().Text = "";
				Ace = (GameObject) Instantiate (Resources.Load("TotalBlastbonus/Ace"));
			}
			
			// Warning sounds play once, when 7.5 s or less remain.
			if(BonusTime <= 7.5 && !ShieldReadySoundPlayed) {
				ShieldReadySoundPlayed = true;
				AudioManager.PlayShieldReadySound();
				AudioManager.Play5FinalWarningSound();
			}
			
			for (int i = 0; i < Input.touchCount; i++){ 
                if(i > 1)
                    break;
                Touch touch = Input.GetTouch(i);
			
				Vector2 touchPosition = touch.position;
				if(touch.phase == TouchPhase.Began && (touchPosition.y <= 105 && touchPosition.y > 15) && (touchPosition.x > leftPos.x + 25 && touchPosition.x < RightPos.x)) {
					photonPos.x = touchPosition.x;
					photonPos.y = touchPosition.y;
					photonPos.z = 36;
					if (objPhoton.Count < 2) {
						GameObject objPhoton = (GameObject)Instantiate(ManualPhoton, photonPos, Quaternion.identity);
						objPhoton.GetComponent<EZScreenPlacement>().screenPos = photonPos;
						objPhoton.GetComponent<PackedSprite>().width = 20;
						objPhoton.GetComponent<PackedSprite>().height = 20;
						objPhoton.GetComponent<Rigidbody>().mass = 10;
						objPhoton.gameObject.name = touch.fingerId.ToString();
						
						this.objPhoton.Add(objPhoton);
					}
					
					// Grow sounds are per finger: fingerId 0 and 1 each have their own, stopped
					// when that finger's photon is released.
					if(touch.fingerId == 0){
						AudioManager.PlayGrowShot1Sound();
					}
					else if(touch.fingerId == 1){
						AudioManager.PlayGrowShot2Sound();
					}
				}		
				
				TocuhObject = GetPhotonTouchObject(touch.fingerId);
				if (TocuhObject != null ){
					// The growth cap here is 180 px: from 20 px it takes 65 frames, ending at
					// 182.5 px with mass 270.
					if (TocuhObject.GetComponent<PackedSprite>() != null && TocuhObject.GetComponent<PackedSprite>().width <= 180) {
						TocuhObject.GetComponent<PackedSprite>().width += 2.5f;
						TocuhObject.GetComponent<PackedSprite>().height += 2.5f;
						TocuhObject.GetComponent<SphereCollider>().radius = TocuhObject.GetComponent<PackedSprite>().width * 0.25f;
						TocuhObject.GetComponent<Rigidbody>().mass += 4;
					}
					if(touch.phase == TouchPhase.Moved && TocuhObject.GetComponent<PackedSprite>() != null && !TocuhObject.GetComponent<Photon>().mouseLeft && (touchPosition.y <= 105 && touchPosition.y > 15) && (touchPosition.x > leftPos.x + 25 && touchPosition.x < RightPos.x)) {
						Vector3 PosAxis = Camera.main.ScreenToWorldPoint(touchPosition);
						TocuhObject.transform.position = new Vector3 (PosAxis.x, PosAxis.y, -4);
					}
					
					if (touch.phase == TouchPhase.Canceled && TocuhObject.GetComponent<PackedSprite>() != null) {
						objPhoton.Remove(TocuhObject);
						
						photon = (Photon)TocuhObject.gameObject.GetComponent("Photon");
						photon.mouseLeft = true;
						
						if(touch.fingerId == 0){
							AudioManager.StopGrowShot1Sound();
						}
						else if(touch.fingerId == 1){
							AudioManager.StopGrowShot2Sound();
						}

					}
					
					if(touch.phase == TouchPhase.Ended && TocuhObject.GetComponent<PackedSprite>() != null) {
						objPhoton.Remove(TocuhObject); 
						photon = (Photon)TocuhObject.gameObject.GetComponent("Photon");
						photon.mouseLeft = true;
						
						if(touch.fingerId == 0){
							AudioManager.StopGrowShot1Sound();
						}
						else if(touch.fingerId == 1){
							AudioManager.StopGrowShot2Sound();
						}
					}
				}
			}
			
			// Restarts the skill-score counter whenever the previous run has finished, so the
			// display keeps catching up with BonusSkillScore.
			if(!isSkillScoreRackingRunning) {
				this.StartCoroutine("RackCredits");
            	isSkillScoreRackingRunning = true;
			}
			
			// At time-out every player ends with at least the rookie rank. ShipsDestroyed is
			// raised to 5, and the badge for the reached tier is made if it was not already,
			// without the sound and marker move used during play.
			if (BonusTime <= 00) {
				if(ShipsDestroyed < 5) {
					ShipsDestroyed = 5;
				}
				if(ShipsDestroyed >= 5 && ShipsDestroyed < 15 && !RookieCreated) {
					RookieCreated = true;
					GameObject.Find("RookieText").GetComponent<SpriteText>().Text = "";
					Rookie = (GameObject) Instantiate (Resources.Load("TotalBlastBonus/Rookie"));
				}
				else if(ShipsDestroyed >= 15 && ShipsDestroyed < 30 && !VeteranCreated) {
					VeteranCreated = true;
					GameObject.Find("VeteranText").GetComponent<SpriteText>().Text = "";
					Veteran = (GameObject) Instantiate (Resources.Load("TotalBlastBonus/Veteran"));
				}
				else if(ShipsDestroyed >= 30 && !AceCreated) {
					AceCreated = true;
					GameObject.Find("AceText").GetComponent<SpriteText>().Text = "";
					Ace = (GameObject) Instantiate (Resources.Load("TotalBlastbonus/Ace"));
				}
				
				// ResetVars runs only after the rank checks, because it clears the Created flags
				// they read.
				ResetVars();
				ShockWave = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/ShockWave"),new Vector3(-300,-100,-4f),Quaternion.identity);
				FadeSprite.Do(ShockWave.GetComponent<PackedSprite>(), EZAnimation.ANIM_MODE.To, Color.clear, EZAnimation.linear, 1.5f, 0.0f, null, null);
				// The shockwave fades over 1.5 s and rises in STOP, and ChangeState takes over
				// after 5 s. BonusTime is reset here so the next round starts from 45 s.
				Invoke("ChangeState",5.0f);
				State = TotalBlastBonusState.STOP;
				AudioManager.PlayShockWaveSound();
				txtSkillScoreBoard.Text = BonusSkillScore.ToString("0,0");
				BonusTime = 45;
			}
			break;
		// STOP grows and lifts the shockwave by a fixed step each frame, so its speed follows the
		// frame rate.
		case TotalBlastBonusState.STOP:
			scaleX += 0.005f;
			scaleY += 0.01f;
			ShockWave.GetComponent<PackedSprite>().transform.localScale = new Vector3(scaleX,scaleY);
			ShockWave.transform.position = new Vector3(ShockWave.transform.position.x,ShockWave.transform.position.y + 5f,ShockWave.transform.position.z);
			AudioManager.StopBonusBackGroundSound();
			break;
		// LEADERBOARDDISPLAY grows ShooterMid's y scale at 6 per second until it passes 9, keeping
		// the top and bottom caps on its edges. Each cap's centre sits half the mid height times
		// its scale plus half its own height from the mid centre, overlapped by 0.5.
		case TotalBlastBonusState.LEADERBOARDDISPLAY:
			if (ShooterMid.GetComponent<PackedSprite>().transform.localScale.y <= 9) {

				scaleY += 6 * Time.deltaTime;
				ShooterMid.GetComponent<PackedSprite>().transform.localScale = new Vector3(scaleX, scaleY);
				ShooterBot.transform.position = new Vector3(ShooterBot.transform.position.x, ShooterMid.transform.position.y - ShooterMid.GetComponent<PackedSprite>().height * ShooterMid.GetComponent<PackedSprite>().transform.localScale.y/2 - ShooterBot.GetComponent<PackedSprite>().height/ 2 + 0.5f, ShooterBot.transform.position.z);
				ShooterTop.transform.position = new Vector3(ShooterTop.transform.position.x, ShooterMid.transform.position.y + ShooterMid.GetComponent<PackedSprite>().height * ShooterMid.GetComponent<PackedSprite>().transform.localScale.y/2 + ShooterTop.GetComponent<PackedSprite>().height/ 2 - 0.5f, ShooterTop.transform.position.z);
			}
			else {
				// Once the board is open, the score lines appear at 0.75, 1.5 and 2.25 s, and the
				// total appears in the same frame as the third line.
				ShooterScoreDisplayDelay += Time.deltaTime;
				ShooterBot.transform.position = new Vector3(ShooterBot.transform.position.x, ShooterMid.transform.position.y - ShooterMid.GetComponent<PackedSprite>().height * ShooterMid.GetComponent<PackedSprite>().transform.localScale.y/2 - ShooterBot.GetComponent<PackedSprite>().height/ 2 + 0.25f, ShooterBot.transform.position.z);
				ShooterTop.transform.position = new Vector3(ShooterTop.transform.position.x, ShooterMid.transform.position.y + ShooterMid.GetComponent<PackedSprite>().height * ShooterMid.GetComponent<PackedSprite>().transform.localScale.y/2 + ShooterTop.GetComponent<PackedSprite>().height/ 2 - 0.25f, ShooterTop.transform.position.z);

				ShooterScore.transform.position = new Vector3(ShooterScore.transform.position.x, ShooterScore.transform.position.y, -5f);
				if(ShooterScoreDisplayDelay > 0.75 && !shooterScore1Created) {
					shooterScore1Created = true;
					AudioManager.PlayT1Sound();
					Shooter1Text = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/Shooter1Text"));
					Shooter1Text.transform.position = new Vector3(ShooterMid.transform.position.x - 250.0f, ShooterScore.transform.position.y - 60.0f, -5);
					Shooter1CreditsText = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/Shooter1CreditsText"));
					Shooter1CreditsText.transform.position = new Vector3(Shooter1Text.transform.position.x + 400.0f, Shooter1Text.transform.position.y, -5.0f);
					// Line one: the raw BonusSkillScore, shown with thousands grouped, e.g. 1234
					// as 1,234.
					Shooter1CreditsText.GetComponent<SpriteText>().Text = BonusSkillScore.ToString("0,0");
				}
				
				if(ShooterScoreDisplayDelay > 1.5f && !shooterScore2Created) {
					shooterScore2Created = true;
					AudioManager.PlayT1Sound();
					Shooter2Text = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/Shooter2Text"));
					Shooter2Text.transform.position = new Vector3(Shooter1Text.transform.position.x, Shooter1Text.transform.position.y - 50, -5);
					Shooter2Text.GetComponent<SpriteText>().Text = ((int)(Accuracy * 100)).ToString() + "% OF Shot Accuracy";
					Shooter2CreditsText = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/Shooter2CreditsText"));
					Shooter2CreditsText.transform.position = new Vector3(Shooter2Text.transform.position.x + 400, Shooter2Text.transform.position.y, -5);
					// Line two is the accuracy bonus, accuracy times twice the base score,
					// truncated, and the board now shows base plus that bonus. E.g. accuracy 0.5
					// on a base of 1,000 gives a bonus of 1,000.
					Shooter2CreditsText.GetComponent<SpriteText>().Text = ((int)(Accuracy * (2 * BonusSkillScore))).ToString("0,0");
					txtSkillScoreBoard.Text = ((int)(Accuracy * (2 * BonusSkillScore)) + BonusSkillScore).ToString("0,0");
					
				}
				
				if(ShooterScoreDisplayDelay > 2.25f && !shooterScore3Created) {
					shooterScore3Created = true;
					AudioManager.PlayT1Sound();
					Shooter3Text = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/Shooter3Text"));
					Shooter3Text.GetComponent<SpriteText>().Text = ((int)(ShipsPercentage * 100)).ToString() + "% OF Ships Destroyed";
					Shooter3Text.transform.position = new Vector3(Shooter2Text.transform.position.x, Shooter2Text.transform.position.y - 50, -5);
					Shooter3CreditsText = (GameObject) Instantiate(Resources.Load("TotalBlastbonus/Shooter3CreditsText"));
					Shooter3CreditsText.transform.position = new Vector3(Shooter3Text.transform.position.x + 400, Shooter3Text.transform.position.y, -5);
					// Line three is the ship percentage times the base score. The board then
					// switches to TotalBonusSkillScore, which ChangeState already summed from all
					// three parts.
					Shooter3CreditsText.GetComponent<SpriteText>().Text = ((int)(ShipsPercentage * BonusSkillScore)).ToString("0,0");
					txtSkillScoreBoard.Text = (TotalBonusSkillScore).ToString("0,0");
					
				}
				
				if(ShooterScoreDisplayDelay > 2.25f && !shooterScore4Created) {
					
					shooterScore4Created = true; 
					ShooterTotal = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/ShooterTotal"));
					ShooterTotal.transform.position = new Vector3(Shooter3Text.transform.position.x + 150, Shooter3Text.transform.position.y - 150, -5);
					ShooterTotalCreditsText = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/ShooterTotalCreditsText"));
					ShooterTotalCreditsText.transform.position = new Vector3(ShooterTotal.transform.position.x + 250, ShooterTotal.transform.position.y, -5);
					ShooterTotalCreditsText.GetComponent<SpriteText>().Text = TotalBonusSkillScore.ToString("0,0");
				}
				
				// After the total shows, the reveal flags and timers are reset for the next round.
				// The status text object is created before moving on, and LEADERBOARDDISPLAY_A
				// writes submission messages into it.
				if(shooterScore4Created) {
					ShooterScoreDisplayDelay = 0.0f;
					shooterScore1Created = false;
					shooterScore2Created = false;
					shooterScore3Created = false;
					shooterScore4Created = false;
					LeaderBoardDisplayTime = 0.0f;
					SubmitScoreErrorDisplayTime = 0.0f;
					LeaderBoardDestroyed = false;
					// Transit to Showing Leader Board Screeen
					AudioManager.playMajesticSound();
					AudioManager.PlayGoodGameSound();
					SubmitScoreErrorTextobj = (GameObject) Instantiate(Resources.Load("LeaderBoardText"), new Vector3(-282, 80, -10), Quaternion.identity);
					SubmitScoreErrorTextobj.GetComponent<SpriteText>().characterSize = 80.0f;
					State = TotalBlastBonusState.LEADERBOARDDISPLAY_A;	
				}
			}
            break;
		// LEADERBOARDDISPLAY_A holds the results for 7 s, then clears the lines and shrinks the
		// board at 6 per second until its scale drops below 1.
		case TotalBlastBonusState.LEADERBOARDDISPLAY_A:
				LeaderBoardDisplayTime += Time.deltaTime;
				if (LeaderBoardDisplayTime >= 7f) {
					if (Shooter1Text.gameObject != null) {
						AudioManager.StopMajesticSound();
						AudioManager.playFSMovedownSound();
						Destroy(Shooter1Text.gameObject);
						Destroy(Shooter1CreditsText.gameObject);
						Destroy(Shooter2Text.gameObject);
						Destroy(Shooter2CreditsText.gameObject);
						Destroy(Shooter3Text.gameObject);
						Destroy(Shooter3CreditsText.gameObject);
						Destroy(ShooterTotal.gameObject);
						Destroy(ShooterTotalCreditsText.gameObject);
						// The board background goes back behind the play area at z 4.
						ShooterScore.transform.position = new Vector3(ShooterScore.transform.position.x, ShooterScore.transform.position.y, 4f);
					}
					
					if (ShooterMid.gameObject != null)
					{
						if ( ShooterMid.GetComponent<PackedSprite>().transform.localScale.y >= 1) {
							
							scaleY -= 6 * Time.deltaTime;
							ShooterMid.GetComponent<PackedSprite>().transform.localScale = new Vector3(scaleX, scaleY);
							ShooterBot.transform.position = new Vector3(ShooterBot.transform.position.x, ShooterMid.transform.position.y - ShooterMid.GetComponent<PackedSprite>().height * ShooterMid.GetComponent<PackedSprite>().transform.localScale.y/2 - ShooterBot.GetComponent<PackedSprite>().height/ 2 + 0.5f, ShooterBot.transform.position.z);
							ShooterTop.transform.position = new Vector3(ShooterTop.transform.position.x, ShooterMid.transform.position.y + ShooterMid.GetComponent<PackedSprite>().height * ShooterMid.GetComponent<PackedSprite>().transform.localScale.y/2 + ShooterTop.GetComponent<PackedSprite>().height/ 2 - 0.5f, ShooterTop.transform.position.z);
						} 
						else 
						{
							// With the board gone, the score boards, the FadedShip marker and the
							// rank badges are returned to their idle layout.
							Destroy(ShooterMid.gameObject);
							Destroy(ShooterTop.gameObject);
							Destroy(ShooterBot.gameObject);
							LeaderBoardDisplayTime = 0.0f;

							// update screen placements
							GameObject.Find("SkillScoreBoard").transform.position = new Vector3(-580,334,4);
							GameObject.Find("TimeScoreBoard").transform.position = new Vector3(18,334,4);
							GameObject.Find("BonusScoreBoard").transform.position = new Vector3(-282,329,4);
							FadedShip.transform.position = new Vector3(-330,340,4f);
							FadedShip.GetComponent<PackedSprite>().width = 44;
							FadedShip.GetComponent<PackedSprite>().height = 18;
							
							// Badges are made cumulatively during play, so the tier says which
							// exist: 30 or more destroyed means all three, 15 to 29 means two, 5
							// to 14 only Rookie.
							if(ShipsDestroyed >= 30) {
								Destroy(Rookie.gameObject);
								Destroy(Veteran.gameObject);
								Destroy(Ace.gameObject);
							}
							else if(ShipsDestroyed < 30 && ShipsDestroyed >= 15) {
								Destroy(Rookie.gameObject);
								Destroy(Veteran.gameObject);
							}
							else if(ShipsDestroyed < 15 && ShipsDestroyed >= 5) {
								Destroy(Rookie.gameObject);
							}
							
							GameObject.Find("RookieText").GetComponent<SpriteText>().Text = "";
							GameObject.Find("VeteranText").GetComponent<SpriteText>().Text = "";
							GameObject.Find("AceText").GetComponent<SpriteText>().Text = "";
							txtSkillScoreBoard.Text = "";
							LeaderBoardDestroyed = true;
							LeaderBoardCreated = false;
							LeaderBoardisDestroyed = false;
						}
					}

					// The pick-em waits for the score submission, and until an answer arrives the
					// status text reads Submitting Score. A failure message shows for up to 3 s
					// after the board is gone. After that, the leaderboard opens when challenges
					// are on; otherwise the hand-off flag is set directly.
					if(ScoreSubmitResponseGot){
						
						if(!ScoreSubmitted && SubmitScoreErrorDisplayTime <= 3.0f && LeaderBoardDestroyed){
							SubmitScoreErrorDisplayTime += Time.deltaTime;
							SubmitScoreErrorTextobj.GetComponent<SpriteText>().Text = SubmitScoreErrorText;
							
						}
						else if(LeaderBoardDestroyed) {
							Destroy(SubmitScoreErrorTextobj.gameObject);
							if (!LeaderBoardCreated){
								if (GameConstants.IsChallengeAvailable) {
									LeaderBoardCreated = true;
									LeaderBoardobj = (GameObject) Instantiate(Resources.Load("LeaderBoard"));
								}
								else {
									LeaderBoardisDestroyed = true;
								}
							}
							if (LeaderBoardisDestroyed){
								State = TotalBlastBonusState.PICKEMLAUNCH;
								// Shuffles 0 to 29 by repeatedly moving a random remaining entry
								// into RandomPickemList, so each grid slot comes up exactly once,
								// in random order.
								List<int> RandomNumbers = new List<int>();
								for (int i = 0; i < 30; i++) {
									RandomNumbers.Add (i);
								}
								System.Random rnd = new System.Random();
								while (RandomNumbers.Count > 0) {
									int index = rnd.Next(0, RandomNumbers.Count);
									RandomPickemList.Add(RandomNumbers[index]);
									RandomNumbers.RemoveAt(index);
								}
								// The ship array and the prize split must exist before
								// LaunchPickemShips starts firing every 0.1 s.
								this.PickemShips = new GameObject[30];
								
								CalculatePickemAmounts();
								
								PickemPrizeImage.transform.position = new Vector3(PickemPrizeImage.transform.position.x, PickemPrizeImage.transform.position.y, -4);
								InvokeRepeating("LaunchPickemShips",0f, 0.1f);
								AudioManager.PlayPickemBackGroundSound();
								// The rank sound reads the final ShipsDestroyed, which START
								// raised to at least 5.
								if(ShipsDestroyed < 15){
									AudioManager.playWonRookieSound();
								}
								else if(ShipsDestroyed >=15 && ShipsDestroyed < 30){
									AudioManager.playWonVeteranSound();
								}
								else if(ShipsDestroyed >= 30){
									AudioManager.PlayWonAceSound();
								}
							}
						}
					} else if (LeaderBoardDestroyed) {
						SubmitScoreErrorTextobj.GetComponent<SpriteText>().Text = "Submitting Score";
					}
				}
				break;
		case TotalBlastBonusState.PICKEMLAUNCH:
			break;
		// PICKEM waits for PickemTouch to raise pickCounts to numPicks, then leaves the award
		// texts up for 1 s before clearing them.
		case TotalBlastBonusState.PICKEM:
			if (pickCounts == numPicks){
				AudioManager.StopPickemBackGroundSound();
				Invoke("ClearPickemTexts", 1.0f);
				State = TotalBlastBonusState.PICKEMDONE;
			}
			break;
		case TotalBlastBonusState.PICKEMDONE:
			break;
		// CREDITSRACKING builds the rack-up panel once and slides it from y 500 to 160 over 2 s.
		// It then starts the count at 3 s, along with the coin spray loop.
		case TotalBlastBonusState.CREDITSRACKING:
			RollupWait += Time.deltaTime;
			if (!CreditsRackScreenCreated) {
				CreditsRackScreenCreated = true;
				RollupWait = 0;
				CreditsRacking = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/CreditsRacking"),new Vector3(-283, 500, -4),Quaternion.identity);
				CreditsRackingBkg = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/CreditsRackingBkg"),new Vector3(-283, 500, -3),Quaternion.identity);
				CreditsRackUpText = (GameObject) Instantiate(Resources.Load("CreditsRackUpText"));
				CreditsRackUpText.transform.position = new Vector3(-283, 500, -5);
				CreditsRackUpText.GetComponent<SpriteText>().Text = "0";
				
				Hashtable tHash = new Hashtable();
				tHash.Add("x", -283f);
				tHash.Add("y", 160);
				tHash.Add("Time", 2.0f);
				tHash.Add("easetype", iTween.EaseType.linear);
				iTween.MoveTo(CreditsRacking, tHash);

				Hashtable tHash1 = new Hashtable();
				tHash1.Add("x", -283f);
				tHash1.Add("y", 160);
				tHash1.Add("Time", 2.0f);
				tHash1.Add("easetype", iTween.EaseType.linear);
				iTween.MoveTo(CreditsRackingBkg, tHash1);
				
				Hashtable tHash2 = new Hashtable();
				tHash2.Add("x", -283f);
				tHash2.Add("y", 160f);
				tHash2.Add("Time", 2.0f);
				tHash2.Add("easetype", iTween.EaseType.linear);
				iTween.MoveTo(CreditsRackUpText, tHash2);
				
				AudioManager.playFSMoveUpSound();
				doRollup = true;
				// CreditsRackup starts 3 s in, after the 2 s slide has finished.
				Invoke ("CreditsRackup",3);
				
				InvokeGoldSpinMethod();
			}
			
			// After 4 s, a click clears doRollup: the count jumps to the full win, and GoldSpin
			// then slides the panel away.
			if(RollupWait > 4f){
                if(Input.GetMouseButtonDown(0)){
                    doRollup = false;
                }
			}
			break;
		
		// COMPLETED removes the rack-up panel, re-enables the iDeck buttons and starts the slide
		// back to the base game. IDLE then waits until ResetBG returns State to NONE.
		case TotalBlastBonusState.COMPLETED:
			Destroy(CreditsRacking.gameObject);
			Destroy(CreditsRackingBkg.gameObject);
			Destroy(CreditsRackUpText.gameObject);
			State = TotalBlastBonusState.IDLE;
			iDeck.EnableDisableButtons();
			CreditsRackScreenCreated = false;
			
			Destroy(CreditsRacking.gameObject);
			MoveBaseGameUP();
			break;
		case TotalBlastBonusState.IDLE:
			break;
		}
	}
	
	/// <summary>
	/// Invoked 1 s after the instruction demo is removed.
	/// </summary>
	void ChangeStatetoCounting(){
		State = TotalBlastBonusState.COUNTING;
	}
	
	/// <summary>
	/// Counts win up one credit every 0.03 s into the win text, the credits text (current credits
	/// plus the count) and the panel text. If doRollup goes false mid-count, it writes the final
	/// figures and stops. Only at the end is win added to gameData.Credits, so the balance changes
	/// once. doRollup is then cleared, which tells GoldSpin to close the panel.
	/// </summary>
	IEnumerator  RackBonusCredits(int win) {
		AudioManager.playBonusRackupSound();
		// Left padding for the win text: up to three digits pad to 7 minus half the digit count,
		// more digits to 9 minus half. E.g. 150 pads to 6 characters and 1500 to 7.
		int padLen = win.ToString().Length;
		if (padLen <= 3)
			padLen = 7 - padLen / 2;
		else 
			padLen = 9 - padLen/2;
		
        int i = 0;
        while (i <= win)
		{
			if (doRollup) {
				txtWinCredits.text = i.ToString().PadLeft(padLen, ' ');
				txtCredits.text = (i + gameData.Credits).ToString();
				CreditsRackUpText.GetComponent<SpriteText>().Text = i.ToString();
			}
			else {
				txtWinCredits.text = win.ToString().PadLeft(padLen, ' ');
				CreditsRackUpText.GetComponent<SpriteText>().Text = win.ToString();
				txtCredits.text = (win + gameData.Credits).ToString();
				break;
			}
            // At one credit per 0.03 s, a 1,000-credit win takes about 30 s unless cut short.
            yield return new WaitForSeconds(0.03f); 
            i++;
		}
		gameData.Credits += win;
		doRollup = false;
		AudioManager.StopBonusRackUpSound();
		txtCredits.text = gameData.Credits.ToString();

		this.StopCoroutine("RackBonusCredits");
	}
	
	/// <summary>
	/// Runs 1 s after the last pick. It pushes the prize image back to z 4, removes each award text
	/// and enters CREDITSRACKING a second later.
	/// </summary>
	void ClearPickemTexts() {
		PickemPrizeImage.transform.position = new Vector3(PickemPrizeImage.transform.position.x, PickemPrizeImage.transform.position.y, 4);
		
		for (int i = 0; i < numPicks; i++){
			Destroy(BonusCredits[i].gameObject);
		}
		Invoke("ChangeStateToCreditsRacking",1.0f);
	}
	void ChangeStateToCreditsRacking() {
		State = TotalBlastBonusState.CREDITSRACKING;
	}

	/// <summary>
	/// Restarts the coin spray with a 3 s delay and a call every 0.05 s.
	/// </summary>
	void InvokeGoldSpinMethod() {
		InvokeRepeating("GoldSpin", 3f, 0.05f);
	}

	/// <summary>
	/// Restores the base-game win and credit texts saved in MoveBaseGameDown, sends the bonus iDeck
	/// back to z 3 and starts paying PlayCredits.
	/// </summary>
	void CreditsRackup() {
		GameObject.Find("txtWinCredits").GetComponent<GUIText>().text = WinText;
		GameObject.Find("txtCredits").GetComponent<GUIText>().text = CreditsText;
		BonusGameIdeck.transform.position = new Vector3(BonusGameIdeck.transform.position.x, BonusGameIdeck.transform.position.y, 3f);
		StartCoroutine("RackBonusCredits", PlayCredits);
	}
	
	/// <summary>
	/// Handles one pick of ship shipNum. The ship number is removed from RandomPickemList, then
	/// pickemFlyShips[pickCounts] further ships are taken from the front of that list and told to
	/// Disappear. The award text for this pick is placed where the ship was, the ship is destroyed
	/// and a blast is shown one unit in front. Since the fly-away counts sum to 30 minus numPicks,
	/// all 30 ships are gone after the last pick.
	/// </summary>
	public void PickemTouch(int shipNum) {
		// A number already removed gives index -1, which RemoveAt rejects, so each ship can be
		// picked only once.
		int index = RandomPickemList.FindIndex(x => x == shipNum);
		RandomPickemList.RemoveAt(index);
		
		int count = pickemFlyShips[pickCounts];
		if (pickCounts == 0)
			AudioManager.PlayWarmHoleSound();
		for (int i = 0; i < count; i++) {
			PickemShips[RandomPickemList[0]].SendMessage("Disappear");
			RandomPickemList.RemoveAt(0);
		}
		BonusCredits[pickCounts] = (GameObject)Instantiate(Resources.Load("PickemScoreText"), new Vector3(PickemShips[shipNum].transform.position.x, PickemShips[shipNum].transform.position.y, PickemShips[shipNum].transform.position.z), Quaternion.identity);
		BonusCredits[pickCounts].GetComponent<SpriteText>().Text = PickemAwardList[pickCounts].ToString();
		// Unity defers the destroy to the end of the frame, so the blast below can still read the
		// ship's position.
		Destroy(PickemShips[shipNum].gameObject);
		BonusBlast = (GameObject)Instantiate(Resources.Load("TotalBlastBonus/BonusBlast"));	
		BonusBlast.transform.position = new Vector3(PickemShips[shipNum].transform.position.x, PickemShips[shipNum].transform.position.y, PickemShips[shipNum].transform.position.z - 1);	
		
		pickCounts ++;
	}
    
	/// <summary>
	/// Chooses the prize and how it is split. A weighted draw picks an entry of
	/// GameConstants.EvalValue; its value sets the pick count and, times bet per line and lines,
	/// the total. That total is split into numPicks awards in steps of 5, and the 30 minus numPicks
	/// other ships are split into per-pick fly-away counts. E.g. weights 50, 30, 20 and a draw of
	/// 60: 60 minus 50 is 10, still not below zero, then 10 minus 30 is -20, so index 1 wins.
	/// </summary>
	void CalculatePickemAmounts() {
		int RandVal = 0, temp = 0;
		
		bool done = false;
		int i = 0;

		for (int j = 0; j < 12; j++) {
			PickemAwardList[j] = -1;
			pickemFlyShips[j] = -1;
		}
		RandVal = UnityEngine.Random.Range(1, GameConstants.MAX_WEIGHT);		//Max_weight has to be kept the same as the sum of weights in the EvalWeight array
		// Range with int bounds excludes the upper bound, so RandVal runs from 1 to MAX_WEIGHT
		// minus 1 and the walk ends inside the weight table when the weights sum to MAX_WEIGHT.
		while(!done) {
			RandVal = RandVal - GameConstants.EvalWeight[i];
			if(RandVal < 0) {
				done = true;
			}
			else {
				i++;
			}
		}

		PlayCredits = GameConstants.EvalValue[i];
		// Higher table values give more picks: below 11 gives 5 to 7, below 14 gives 6 to 8, below
		// 18 gives 7 to 10, below 22 gives 8 to 11, and anything else 9 to 12. The 12 award slots
		// cap it at 12.
		if(PlayCredits < 11){
			numPicks = 5 + UnityEngine.Random.Range(0, 3);
		}
		else if(PlayCredits < 14) {	
			numPicks = 6 + UnityEngine.Random.Range(0, 3);
		}
		else if(PlayCredits < 18) {
			numPicks = 7 + UnityEngine.Random.Range(0, 4);
		}
		else if(PlayCredits < 22) {
			numPicks = 8 + UnityEngine.Random.Range(0, 4);
		}
		else {
			numPicks = 9 + UnityEngine.Random.Range(0, 4); 
		}
		
		if (numPicks > 12)
			numPicks = 12;
		
		PlayCredits = PlayCredits * gameData.BetPerLine * gameData.NoOfLines;
		
		int target = PlayCredits;
		
		// Totals under 300 credits always use 5 picks, overriding the table.
		if (target < 300)
			numPicks = 5;
		
		// Awards are handled in units of 5 credits. Each pick takes 2% to 99% of nextAmount
		// (Range(1, 99) yields 1 to 98, plus 1), then nextAmount is recomputed from what is left.
		// E.g. target 500: 100 units, 5 picks, nextAmount 20; a roll of 49 gives factor 50, part
		// 10 and an award of 50, leaving 90 units and nextAmount 18.
		int total = target / 5;
		int nextAmount = total / numPicks;
		for (int j = 0; j < numPicks; j++) {
			if (PickemAwardList[j] == -1) {
				int part = (int)(((UnityEngine.Random.Range(1, 99) + 1) * (nextAmount / 100.0)));
				PickemAwardList[j] = part * 5;
				total -= part;
				nextAmount = total / (numPicks - j);
			}
		}
		// Leftover units go 5 credits at a time to random picks, so the awards add up to the
		// target rounded down to a multiple of 5; e.g. 502 pays 500 in all.
		while (total > 0) {
			int slot = UnityEngine.Random.Range(0, numPicks);
			PickemAwardList[slot] += 5;
			total--;
		}
		
		// The same split is used for the ships that fly away with picks. Their counts sum to 30
		// minus numPicks, so the picks plus the fly-aways clear all 30 ships.
		temp = 30 - numPicks; // remaining ships
		nextAmount = temp / numPicks;
		for (int j = 0; j < numPicks; j++) {
			int part = (int)(((UnityEngine.Random.Range(1, 99) + 1) * (nextAmount / 100.0)));
			pickemFlyShips[j] = part;
			temp -= part;
			nextAmount = temp / (numPicks - j);
		}
		while (temp > 0) {
			int slot = UnityEngine.Random.Range(0, numPicks);
			pickemFlyShips[slot]++;
			temp--;
		}
		
		// One award text slot per pick, filled by PickemTouch and cleared by ClearPickemTexts.
		BonusCredits = new GameObject[numPicks];
	}
    
	/// <summary>
	/// Called every 0.1 s; each call spawns one pick-em ship and tweens it to its grid slot over
	/// 0.1 s. The call after the 30th ship stops the repeat, resets the counters and enters PICKEM.
	/// </summary>
	void LaunchPickemShips() {
		int row, col;
		string PickemShipLeft = string.Empty, PickemShipRight = string.Empty, PickemShipLeft1 = string.Empty, PickemShipRight1 = string.Empty;
		
		if (PickemCount == 30) {
			CancelInvoke("LaunchPickemShips");
			PickemCount = 0;
			pickCounts = 0;
			State = TotalBlastBonusState.PICKEM;
		}
		else {
			AudioManager.PlayHitShipSound();
			int Rand = RandomPickemList[PickemCount];
			// Ship art follows the rank: under 15 destroyed uses types 1 and 2, 15 to 29 uses
			// types 2 and 3, and 30 or more uses types 3 and 4. The second branch is only reached
			// at 15 or more.
			if(ShipsDestroyed < 15){
				PickemShipLeft = "TotalBlastBonus/PickemShip1Left";
				PickemShipRight = "TotalBlastBonus/PickemShip1Right";
				PickemShipLeft1 = "TotalBlastBonus/PickemShip2Left";
				PickemShipRight1 = "TotalBlastBonus/PickemShip2Right";
			}
			else if(ShipsDestroyed > 5 && ShipsDestroyed < 30){
				PickemShipLeft = "TotalBlastBonus/PickemShip2Left";
				PickemShipRight = "TotalBlastBonus/PickemShip2Right";
				PickemShipLeft1 = "TotalBlastBonus/PickemShip3Left";
				PickemShipRight1 = "TotalBlastBonus/PickemShip3Right";
			}
			else if(ShipsDestroyed >= 30){
				PickemShipLeft = "TotalBlastBonus/PickemShip3Left";
				PickemShipRight = "TotalBlastBonus/PickemShip3Right";
				PickemShipLeft1 = "TotalBlastBonus/PickemShip4Left";
				PickemShipRight1 = "TotalBlastBonus/PickemShip4Right";
			}
			// Range(1, 5) gives 1 to 4: odd values enter from the left at x -800 and even values
			// from the right at x 300. Values 1 and 2 use the first ship type, 3 and 4 the second.
			int RandomFlyers = UnityEngine.Random.Range(1,5);
			if(RandomFlyers == 1){
				PickemShips[PickemCount] = (GameObject)Instantiate(Resources.Load(PickemShipLeft) ,new Vector3(-800,100,-4), Quaternion.identity);
			}
			else if(RandomFlyers == 2){
				PickemShips[PickemCount] = (GameObject)Instantiate(Resources.Load(PickemShipRight) ,new Vector3(300,100,-4), Quaternion.identity);
			}
			else if(RandomFlyers == 3){
				PickemShips[PickemCount] = (GameObject)Instantiate(Resources.Load(PickemShipLeft1) ,new Vector3(-800,100,-4), Quaternion.identity);
			}
			else if(RandomFlyers == 4){
				PickemShips[PickemCount] = (GameObject)Instantiate(Resources.Load(PickemShipRight1) ,new Vector3(300,100,-4), Quaternion.identity);
			}
			
			// ShipNum is the launch index, the same number PickemTouch later receives and uses as
			// the PickemShips index.
			PickemShips[PickemCount].GetComponent<PickemShips>().ShipNum = PickemCount;
			
			PickemCount++;
			Hashtable tHash = new Hashtable();
			// The shuffled slot maps to a grid of 5 rows and 6 columns: slot 14 gives row 2,
			// column 2, so x is -700 + 330 = -370 and y is 235 - 160 = 75.
			row = Math.DivRem(Rand, 6, out col);	
            
			float xPos = -700 + col * 165.0f;
			float yPos = 235 - row * 80.0f;
			tHash.Add("x", xPos);
			tHash.Add("y", yPos);
			tHash.Add("Time", 0.1f);
			tHash.Add("easetype", iTween.EaseType.linear);
			iTween.MoveTo(PickemShips[PickemCount -1], tHash);
		}
	}
	
	/// <summary>
	/// While doRollup is set, each call drops one coin at a random x between -400 and -150, 30 per
	/// burst. The 31st call stops the repeat and restarts it after 0.5 s plus the 3 s start delay.
	/// Once doRollup is false, it stops, slides the three rack-up objects back to y 500 over 1 s
	/// and enters COMPLETED after that.
	/// </summary>
	private void GoldSpin() {
		GoldCoinCount ++;
		if (doRollup) {
			if (GoldCoinCount <= 30) {
				float xpos = UnityEngine.Random.Range(-400f, -150f);
				GameObject objGold = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/GoldSpin"), 
				                                              new Vector3(xpos, 110, -5), Quaternion.identity);
			}
			else {
				CancelInvoke("GoldSpin");
				GoldCoinCount = 0;
				Invoke("InvokeGoldSpinMethod", 0.5f);
			}
		}
		else {
            CancelInvoke("GoldSpin");
            GoldCoinCount = 0;
            AudioManager.playFSMovedownSound();
            Hashtable tHash = new Hashtable();
            tHash.Add("x", -283f);
            tHash.Add("y", 500);
            tHash.Add("Time", 1f);
            tHash.Add("easetype", iTween.EaseType.linear);
            iTween.MoveTo(CreditsRacking, tHash);
			
            Hashtable tHash1 = new Hashtable();
            tHash1.Add("x", -283f);
            tHash1.Add("y", 500);
            tHash1.Add("Time", 1f);
            tHash1.Add("easetype", iTween.EaseType.linear);
            iTween.MoveTo(CreditsRackingBkg, tHash1);
			
            Hashtable tHash2 = new Hashtable();
            tHash2.Add("x", -283f);
            tHash2.Add("y", 500f);
            tHash2.Add("Time", 1f);
            tHash2.Add("easetype", iTween.EaseType.linear);
            iTween.MoveTo(CreditsRackUpText, tHash2);
            Invoke("ChangeStateToCompleted", 1f);
		}
	}
	
	void ChangeStateToCompleted() {
		State = TotalBlastBonusState.COMPLETED;
	}

	/// <summary>
	/// Invoked 5 s after time-out. Accuracy is hits over photons released and ship percentage is
	/// destroyed over released, each 0 when its inputs are zero as tested below. Base plus both
	/// bonuses are added into TotalBonusSkillScore. E.g. base 1,000, 20 hits from 40 shots and 10
	/// of 40 ships give 1,000 + 1,000 + 250 = 2,250. It then builds the scoreboard, removes the
	/// shockwave and submits the score.
	/// </summary>
	void ChangeState() {
		State = TotalBlastBonusState.LEADERBOARDDISPLAY;
		if (PhotonHit == 0 || PhotonsReleased == 0) // Calculation of shooting accuracy
			Accuracy = 0f;
		else 
			Accuracy = (float)PhotonHit/(float)PhotonsReleased;
		
		if (ShipsDestroyed == 0) // Calculation of Percentage of ships destroyed
			ShipsPercentage = 0f;
		else
			ShipsPercentage = (float)ShipsDestroyed/(float)ShipsReleased;
		
		
		TotalBonusSkillScore += BonusSkillScore;
		TotalBonusSkillScore += (int)(Accuracy * ( BonusSkillScore * 2 )); 
		TotalBonusSkillScore += (int)(ShipsPercentage * BonusSkillScore);
		
		ShooterBot = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/ShooterScoreBoardBot"));
		ShooterMid = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/ShooterScoreBoardMid"));
		ShooterTop = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/ShooterScoreBoardTop"));
		AudioManager.playFSMoveUpSound();

		Destroy(ShockWave.gameObject);
		// The scale is reset so LEADERBOARDDISPLAY grows ShooterMid from 1.
		scaleX = scaleY = 1.0f;

		// With challenges on, the request fields come from static fields of an Android activity
		// class. A template or instance id that fails to parse is sent as 0.
		if(GameConstants.IsChallengeAvailable)
		{
			string url;
			using (AndroidJavaClass gameScreenActivity = new AndroidJavaClass("com.syviro.core.GameScreenActivity"))
			{
				url = gameScreenActivity.GetStatic<string>("ChallengeServiceUrl") + "SubmitGameScore";
				_submitScoreRequest = new MayanTreasures.Paytable.SubmitScoreRequest();
				_submitScoreRequest.CasinoCode = gameScreenActivity.GetStatic<string>("CasinoCode");
				_submitScoreRequest.AssetId = gameScreenActivity.GetStatic<string>("AssetID");
				
				int challengeTemplateId;
				int.TryParse(gameScreenActivity.GetStatic<string>("ChallengeTemplateID"), out challengeTemplateId);
				
				int challengeInstanceId;
				int.TryParse(gameScreenActivity.GetStatic<string>("ChallengeInstanceID"), out challengeInstanceId);

				_submitScoreRequest.ChallengeInstanceId = challengeInstanceId;
				_submitScoreRequest.ChallengeTemplateId = challengeTemplateId;
				_submitScoreRequest.CurrentTrialCount = 1;
				// The submitted score is the combined total; the two extra entries carry the
				// accuracy and ship bonuses as credit amounts, not percentages.
				_submitScoreRequest.Score = TotalBonusSkillScore;
				
				_submitScoreRequest.Player = new MayanTreasures.Paytable.Player();
				_submitScoreRequest.Player.CardNumber = gameScreenActivity.GetStatic<string>("EmailID");
				_submitScoreRequest.Player.CasinoCode = gameScreenActivity.GetStatic<string>("CasinoCode");
				_submitScoreRequest.Player.ClubStatus = gameScreenActivity.GetStatic<string>("ClubStatus");
				_submitScoreRequest.Player.Name = gameScreenActivity.GetStatic<string>("Name"); 
				_submitScoreRequest.Player.NickName = gameScreenActivity.GetStatic<string>("NickName");
				
				
				_submitScoreRequest.AdditionalData = new MayanTreasures.Paytable.AdditionalData[2];
				_submitScoreRequest.AdditionalData[0] = new MayanTreasures.Paytable.AdditionalData();
				_submitScoreRequest.AdditionalData[0].Key = "Accuracy";
				_submitScoreRequest.AdditionalData[0].Value = ((int)(Accuracy * ( BonusSkillScore * 2 ))).ToString();
				_submitScoreRequest.AdditionalData[1] = new MayanTreasures.Paytable.AdditionalData();
				_submitScoreRequest.AdditionalData[1].Key = "ShipDestroyPercentage";
				_submitScoreRequest.AdditionalData[1].Value = ((int)(ShipsPercentage * BonusSkillScore)).ToString();
				
				// A fresh GUID is used as the transaction id for each submission.
				_submitScoreRequest.TransactionId = System.Guid.NewGuid().ToString();
			}
			
			//Serialize the data
			StringWriter stringWriter = new StringWriter ();
			UTF8Encoding utf8Encode = new UTF8Encoding ();
			Hashtable headerHash = new Hashtable ();
			// The request is serialized with no namespace declarations and no XML declaration,
			// indented. It is then sent as UTF-8 in a POST body with a text/xml header.
			XmlSerializerNamespaces ns = new XmlSerializerNamespaces (new[]
			                                                          { System.Xml.XmlQualifiedName.Empty });
			XmlWriterSettings settings = new XmlWriterSettings ();
			settings.Indent = true;
			settings.OmitXmlDeclaration = true;
			XmlWriter xmlTextWriter = XmlWriter.Create (stringWriter, settings);
			try
			{
				XmlSerializer serializer = new XmlSerializer (_submitScoreRequest.GetType());
				serializer.Serialize (xmlTextWriter, _submitScoreRequest, ns);
			}
			finally
			{
				if (xmlTextWriter != null)
					((IDisposable)xmlTextWriter).Dispose();
			}
			
			headerHash.Add("Content-Type", "text/xml;charset=\"utf-8\"");
			WWW www = new WWW(url,
			                  utf8Encode.GetBytes (stringWriter.ToString().ToCharArray()),
			                  headerHash);
			
			// ScoreSubmitted starts true and WaitForRequest clears it on failure.
			// ScoreSubmitResponseGot stays false until that coroutine finishes, which holds
			// LEADERBOARDDISPLAY_A at Submitting Score.
			ScoreSubmitted = true;
			ScoreSubmitResponseGot = false;
			StartCoroutine(WaitForRequest(www));
		}
		else
		{
			// Without challenges, nothing is sent and the round moves on as if the submission
			// succeeded.
			ScoreSubmitted = true;
			ScoreSubmitResponseGot = true;
		}
	}
	
	/// <summary>
	/// Waits for the request, then parses the reply as the response type. A parse failure or a
	/// result code of 20001 or 40001 clears ScoreSubmitted and sets the message; code 0, and any
	/// other code, leaves it as success. On a transport error it starts itself again on the same
	/// request, up to three times, and then reports a network failure.
	/// </summary>
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			ScoreSubmitResponseGot = true;
			string SubmitScoreResponse = www.text;
			try
			{
				using (TextReader reader = new StringReader (SubmitScoreResponse))
				{
					XmlReaderSettings readerSettings = new XmlReaderSettings ();
					// With no XmlResolver, external references in the reply are not resolved.
					readerSettings.XmlResolver = null;
					using (XmlReader xmlReader = XmlReader.Create (reader, readerSettings))
					{
						XmlSerializer serializer = new XmlSerializer (typeof(MayanTreasures.Paytable.SubmitScoreResponse));
						_submitScoreResponse = serializer.Deserialize (xmlReader) as MayanTreasures.Paytable.SubmitScoreResponse;
					}
				}
			}
			catch
			{
				ScoreSubmitted = false; SubmitScoreErrorText = " Sorry your score cannot be submitted : Network Issue ";
			}
			
			if(ScoreSubmitted)
			{
				if(_submitScoreResponse.ResultCode == 0) {
					ScoreSubmitted = true;
				}
				else if(_submitScoreResponse.ResultCode == 20001) 
				{
					ScoreSubmitted = false;SubmitScoreErrorText = " Sorry your score cannot be submitted : The Challenge is not running at present ";
				}
				else if(_submitScoreResponse.ResultCode == 40001) 
				{
					ScoreSubmitted = false;SubmitScoreErrorText = " Sorry your score cannot be submitted : Network Issue ";
				}
			}
		}
		else
		{
			if(tryCount < 3) //if error in submitting, try again for 3 times at the max.
			{
				tryCount++;
				StartCoroutine(WaitForRequest(www));
			}
			else {
				ScoreSubmitResponseGot = true; ScoreSubmitted = false;SubmitScoreErrorText = " Sorry your score cannot be submitted : Network Issue ";
			}
		}
	}

	/// <summary>
	/// Invoked 2.5 s after MoveBaseGameUP, once its 2 s slide is done. It removes the planets,
	/// restores the z depths and button animations changed by MoveBaseGameDown, zeroes the shared
	/// tallies and total score, and hands control back to the base game. Game.State leaves BONUS in
	/// the same call that sets NONE, so Update does not start another bonus from NONE.
	/// </summary>
	private void ResetBG(){
		Destroy(RedPlanet.gameObject);
		Destroy(PurplePlanet.gameObject);
		Destroy(GreenPlanetMoon.gameObject);
		Destroy(GreenPlanet.gameObject);
		BonusGameIdeck.transform.position = new Vector3(BonusGameIdeck.transform.position.x, BonusGameIdeck.transform.position.y, 3f);
		Mask.transform.position = new Vector3(Mask.transform.position.x, Mask.transform.position.y, -0.5f);
		PaysBtn.transform.position = new Vector3(PaysBtn.transform.position.x, PaysBtn.transform.position.y, -2f);
		CloseButton.transform.position = new Vector3(CloseButton.transform.position.x, CloseButton.transform.position.y, 5f);
		PaysBtn.GetComponent<PackedSprite>().PlayAnimInReverse(0,3);
		PaysBtn.GetComponent<PackedSprite>().StopAnim();
		CloseButton.GetComponent<PackedSprite>().PlayAnimInReverse(0,3);
		CloseButton.GetComponent<PackedSprite>().StopAnim();
		ShipsDestroyed = 0;
		ShipsReleased = 0;
		PhotonHit = 0;
		TotalBonusSkillScore = 0;
		PhotonsReleased = 0;
        Game.State = GameState.IDEAL;
		State = TotalBlastBonusState.NONE;
        Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Clears the per-round flags at time-out so the countdown, ranks, warning sound, instruction
	/// screen and next base-game slide can all run again next round.
	/// </summary>
	private void ResetVars() {
		ThreeCreated = false;
		ThreeDestroyed = false;
		Twocreated = false;
		TwoDestroyed = false;
		OneCreated = false;
		OneDestroyed = false;
		FireCreated = false;
		FireDestroyed = false;
		moveDownCalled = false;
		InstructionScreenCreated = false;
		RookieCreated = false;
		AceCreated = false;
		VeteranCreated = false;
		ShieldReadySoundPlayed = false;
		txtTimeScoreBoard.Text = "";
	}
	/// <summary>
	/// Reactivates the base background, tweens the planets off screen, and tweens the background
	/// back over 2 s to initPos, saved by MoveBaseGameDown. ResetBG follows at 2.5 s.
	/// </summary>
	private void MoveBaseGameUP() {
		Game.BaseGameBG.SetActiveRecursively(true);

		//Backgrond Moving UP
		Hashtable tHash = new Hashtable();
		tHash.Add("x", -280f);
		tHash.Add("y", -800f);
		tHash.Add("Time", 0.5f);
		tHash.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(RedPlanet, tHash);
		Hashtable tHash1 = new Hashtable();
		tHash1.Add("x", -1500f);
		tHash1.Add("y", 100f);
		tHash1.Add("Time", 0.3f);
		tHash1.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(PurplePlanet, tHash1);
		Hashtable tHash2 = new Hashtable();
		tHash2.Add("x", 800f);
		tHash2.Add("y", 0f);
		tHash2.Add("Time", 0.3f);
		tHash2.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(GreenPlanet, tHash2);
		Hashtable tHash3 = new Hashtable();
		tHash3.Add("x", 800f);
		tHash3.Add("y", 200f);
		tHash3.Add("Time", 0.3f);
		tHash3.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(GreenPlanetMoon, tHash3);
		
		// update screen placements
		GameObject.Find("SkillScoreBoard").transform.position = new Vector3(-580,334,4);
		GameObject.Find("TimeScoreBoard").transform.position = new Vector3(18,334,4);
		GameObject.Find("BonusScoreBoard").transform.position = new Vector3(-282,329,4);
		tHash.Clear();
		tHash.Add("x", initPos.x);
		tHash.Add("y", initPos.y);
		tHash.Add("time", 2.0f);
		tHash.Add("easeType", iTween.EaseType.linear);
		iTween.MoveTo(Game.BaseGameBG, tHash);
		
		Invoke("ResetBG",2.5f);
	}
	/// <summary>
	/// Saves the base background position for the return slide, then slides it to y -800 over 4 s;
	/// TransitToBonusScreen runs at 3.5 s, before the slide ends. The base win and credit texts are
	/// saved and blanked until CreditsRackup restores them. The bonus iDeck and buttons are brought
	/// forward, with the button animations started and paused.
	/// </summary>
	private void MoveBaseGameDown() {
		initPos = Game.BaseGameBG.transform.position;

		moveDownCalled = true;
		ht.Clear();
		ht.Add("x", initPos.x);
		ht.Add("y", -800f);
		ht.Add("time", 4.0f);
		ht.Add("easeType", iTween.EaseType.linear);
		iTween.MoveTo(Game.BaseGameBG, ht);
		Invoke ("TransitToBonusScreen", 3.5f);
		WinText = GameObject.Find("txtWinCredits").GetComponent<GUIText>().text.ToString();
		CreditsText = GameObject.Find("txtCredits").GetComponent<GUIText>().text.ToString();
		GameObject.Find("txtWinCredits").GetComponent<GUIText>().text = "";
		GameObject.Find("txtCredits").GetComponent<GUIText>().text = "";
		BonusGameIdeck.transform.position = new Vector3(BonusGameIdeck.transform.position.x, BonusGameIdeck.transform.position.y, -3f);
		PaysBtn.transform.position = new Vector3(PaysBtn.transform.position.x, PaysBtn.transform.position.y, -7f);
		CloseButton.transform.position = new Vector3(CloseButton.transform.position.x, CloseButton.transform.position.y, 5f);
		PaysBtn.GetComponent<PackedSprite>().PlayAnim(0,3);
		PaysBtn.GetComponent<PackedSprite>().PauseAnim();
		CloseButton.GetComponent<PackedSprite>().PlayAnim(0,3);
		CloseButton.GetComponent<PackedSprite>().PauseAnim();
	}

	/// <summary>
	/// Hides the base background, brings in the four planets over 0.3 s and moves the score boards
	/// forward to z -2. Setting InstructionTime before entering INSTRUCTION keeps Update from
	/// removing the demo until the demo chain clears the flag.
	/// </summary>
	public void TransitToBonusScreen() {
		Game.BaseGameBG.SetActiveRecursively(false);

		//Move the background to the Bonus Screen BackGround
		RedPlanet = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/RedPlanet"), new Vector3(-280, -300, -1), Quaternion.identity);
		GreenPlanet = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/GreenPlanet"), new Vector3(250f, 0, -2), Quaternion.identity);
		GreenPlanetMoon = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/GreenPlanetMoon"), new Vector3(350f, 200, -2), Quaternion.identity);
		PurplePlanet = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/PurplePlanet"), new Vector3(-900f, 100, -2), Quaternion.identity);
		FadedShip.transform.position = new Vector3(-391,340,-3f);
		//Picture Panning Down

		Hashtable tHash = new Hashtable();
		tHash.Add("x", -280f);
		tHash.Add("y", -148);
		tHash.Add("Time", 0.3f);
		tHash.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(RedPlanet, tHash);
		Hashtable tHash1 = new Hashtable();
		tHash1.Add("x", -600f);
		tHash1.Add("y", 100f);
		tHash1.Add("Time", 0.3f);
		tHash1.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(PurplePlanet, tHash1);
		Hashtable tHash2 = new Hashtable();
		tHash2.Add("x", 0f);
		tHash2.Add("y", 0f);
		tHash2.Add("Time", 0.3f);
		tHash2.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(GreenPlanet, tHash2);
		Hashtable tHash3 = new Hashtable();
		tHash3.Add("x", 180);
		tHash3.Add("y", 200f);
		tHash3.Add("Time", 0.3f);
		tHash3.Add("easetype", iTween.EaseType.linear);
		iTween.MoveTo(GreenPlanetMoon, tHash3);

		// update screen placements
		GameObject.Find("SkillScoreBoard").transform.position = new Vector3(-580,334,-2);
		GameObject.Find("TimeScoreBoard").transform.position = new Vector3(18,334,-2);
		GameObject.Find("BonusScoreBoard").transform.position = new Vector3(-282,329,-2);

        InstructionTime = true;

        State = TotalBlastBonusState.INSTRUCTION;
	}
	
	/// <summary>
	/// Called each COUNTING frame. Each numeral is created only after the one before it was
	/// destroyed; it fades to clear over 1 s with DestroyNumbers as the completion callback. When
	/// Fire is gone, START begins, about 4 s in.
	/// </summary>
	void CountNumbers() {
		if (!ThreeCreated) {
			Three = (GameObject)Instantiate(Resources.Load("TotalBlastBonus/Three"), new Vector3(-280, 100, -4), Quaternion.identity);
			FadeSprite.Do(Three.GetComponent<PackedSprite>(), EZAnimation.ANIM_MODE.To, Color.clear, EZAnimation.linear, 1.0f, 0.0f, null, DelDestroyNumbers);
			ThreeCreated = true;
		}
		else if (!Twocreated && ThreeDestroyed) {
			Two = (GameObject)Instantiate(Resources.Load("TotalBlastBonus/Two"), new Vector3(-280, 100, -4), Quaternion.identity);
			FadeSprite.Do(Two.GetComponent<PackedSprite>(), EZAnimation.ANIM_MODE.To, Color.clear, EZAnimation.linear, 1.0f, 0.0f, null, DelDestroyNumbers);
			Twocreated = true;
		}
		else if (!OneCreated && TwoDestroyed) {
			One = (GameObject)Instantiate(Resources.Load("TotalBlastBonus/One"), new Vector3(-280, 100, -4), Quaternion.identity);
			FadeSprite.Do(One.GetComponent<PackedSprite>(), EZAnimation.ANIM_MODE.To, Color.clear, EZAnimation.linear, 1.0f, 0.0f, null, DelDestroyNumbers);
			OneCreated = true;
		}
		else if (!FireCreated && OneDestroyed) {
			Fire = (GameObject)Instantiate(Resources.Load("TotalBlastBonus/Fire"), new Vector3(-280, 100, -4), Quaternion.identity);
			FadeSprite.Do(Fire.GetComponent<PackedSprite>(), EZAnimation.ANIM_MODE.To, Color.clear, EZAnimation.linear, 1.0f, 0.0f, null, DelDestroyNumbers);
			FireCreated = true;
		}
		if (FireDestroyed)
			State = TotalBlastBonusState.START;
	}

	/// <summary>
	/// Completion callback for each countdown fade. It ignores the anim argument and destroys the
	/// first numeral that exists and is not yet destroyed, in the order 3, 2, 1, Fire; this is what
	/// lets CountNumbers advance.
	/// </summary>
	void DestroyNumbers(EZAnimation anim) {
		if (ThreeCreated && !ThreeDestroyed) {
			Destroy(Three.gameObject);
			ThreeDestroyed = true;
		} else if (Twocreated && !TwoDestroyed) {
			Destroy(Two.gameObject);
			TwoDestroyed = true;
		} else if (OneCreated && !OneDestroyed) {
			Destroy(One.gameObject);
			OneDestroyed = true;
		} else if (FireCreated && !FireDestroyed) {
			Destroy(Fire.gameObject);
			FireDestroyed = true;
		}
	}
	
	/// <summary>
	/// Creates the instruction screen, its back and its first caption once, off to the right,
	/// slides them to x -282 over 0.3 s and starts the demo chain 0.8 s later.
	/// </summary>
	void ShowInstructions() {
		//Instantiate the Instruction Screen and move it to the Middle of the Screen
		if(!InstructionScreenCreated){
			InstructionScreenCreated = true;
			InstructionScreen2 = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/InstructionScreen2"),new Vector3(200, 50, -5),Quaternion.identity);
			InstructionScreen2Back = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/InstructionScreen2Back"),new Vector3(200, 50, -4),Quaternion.identity);
			InstructionScreen2Comp2 = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/InstructionScreen2Comp2"),new Vector3(200, 215, -6),Quaternion.identity);
			
			Hashtable tHash = new Hashtable();
			Hashtable tHash1 = new Hashtable();
			Hashtable tHash2 = new Hashtable();
			tHash.Add("x", -282);
			tHash.Add("y", 50);
			tHash.Add("time", 0.3f);
			tHash.Add("easeType", iTween.EaseType.linear);
			iTween.MoveTo(InstructionScreen2, tHash);
			tHash1.Add("x", -282);
			tHash1.Add("y", 50);
			tHash1.Add("time", 0.3f);
			tHash1.Add("easeType", iTween.EaseType.linear);
			iTween.MoveTo(InstructionScreen2Back, tHash1);
			tHash2.Add("x", -282);
			tHash2.Add("y", 215);
			tHash2.Add("time", 0.3f);
			tHash2.Add("easeType", iTween.EaseType.linear);
			iTween.MoveTo(InstructionScreen2Comp2, tHash2);
			
			Invoke("ShowScreen2Comp1", 0.8f);
		}
	}
	
	/// <summary>
	/// Shows the first step graphic, then after 0.8 s replaces it with the hand.
	/// </summary>
	void ShowScreen2Comp1(){
		InstructionScreen2Comp1 = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/InstructionScreen2Comp1"));
		Invoke("ShowScreen2Comp2",0.8f);
	}
	
	/// <summary>
	/// Deactivating first hides the graphic at once, since Destroy takes effect only at the end of
	/// the frame. The enlarged hand then slides to its first firing spot over 0.5 s.
	/// </summary>
	void ShowScreen2Comp2(){
		InstructionScreen2Comp1.gameObject.active = false;
		Destroy(InstructionScreen2Comp1.gameObject);
		InstructionRightHandBig = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/InstructionRightHand"),new Vector3(-50,-125, -6),Quaternion.identity);
		InstructionRightHandBig.GetComponent<PackedSprite>().width = 200;
		InstructionRightHandBig.GetComponent<PackedSprite>().height = 200;
		Hashtable tHash = new Hashtable();
		
		tHash.Add("x", -332);
		tHash.Add("y", -55);
		tHash.Add("time", 0.5f);
		tHash.Add("easeType", iTween.EaseType.linear);
		iTween.MoveTo(InstructionRightHandBig, tHash);
		
		Invoke("InstantiatePhoton",0.5f);
	}
	
	/// <summary>
	/// Big-shot demo: FirePhoton calls back here, so with the count starting at 0, two 60 px
	/// photons are fired (count 0 to 1, then 1 to 2). The third call, seeing 2, moves the hand
	/// right instead.
	/// </summary>
	void InstantiatePhoton(){
		if(InstructionPhotonCount <= 1){
			InstructionPhotonCount ++;
			InstructionRightHandBig.transform.position = new Vector3(-332, -55, InstructionRightHandBig.transform.position.z);
			InstantiateManualPhoton(-322,-65,-4,60,60);
			Invoke("FirePhoton",0.5f);
		}
		else {
			Invoke("MoveRight",0.01f);
		}
	}
	
	/// <summary>
	/// Spawns a demo photon from the InstructionPhoton prefab at the given spot and size.
	/// objPhoton2 always refers to the latest one, which the Fire methods launch.
	/// </summary>
	void InstantiateManualPhoton(float x, float y, float z, float wid, float heig){
		objPhoton2 = (GameObject)Instantiate(InstructionPhoton, new Vector3(x, y, z), Quaternion.identity);
        objPhoton2.GetComponent<PackedSprite>().width = wid;
		objPhoton2.GetComponent<PackedSprite>().height = heig;
	}
	
	/// <summary>
	/// Moves the hand 70 units right so one more big shot is fired there.
	/// </summary>
	void MoveRight(){
		Hashtable tHash = new Hashtable();
		
		tHash.Add("x", -262);
		tHash.Add("y", -55);
		tHash.Add("time", 0.3f);
		tHash.Add("easeType", iTween.EaseType.linear);
		iTween.MoveTo(InstructionRightHandBig, tHash);
		
		Invoke("InstantiatePhoton1",0.8f);
	}
	
	/// <summary>
	/// Fires one 60 px shot, then 1 s later switches to the small-shot caption.
	/// </summary>
	void InstantiatePhoton1(){
		InstructionRightHandBig.transform.position = new Vector3(-262, -55, InstructionRightHandBig.transform.position.z);
		InstantiateManualPhoton(-252,-65,-4,60,60);
		Invoke("FirePhoton1",0.5f);
		Invoke("ShowScreen2Comp3",1f);
	}
	
	/// <summary>
	/// Resets the shot count for the small-shot demo and swaps caption Comp2 for Comp3 at the same
	/// spot.
	/// </summary>
	void ShowScreen2Comp3() {
		InstructionPhotonCount = 0;
		InstructionScreen2Comp3 = (GameObject) Instantiate(Resources.Load("TotalBlastBonus/InstructionScreen2Comp3"),InstructionScreen2Comp2.transform.position,Quaternion.identity);
		Destroy(InstructionScreen2Comp2.gameObject);
		Hashtable tHash1 = new Hashtable();
		
		tHash1.Add("x", -302);
		tHash1.Add("y", -55);
		tHash1.Add("time", 0.3f);
		tHash1.Add("easeType", iTween.EaseType.linear);
		iTween.MoveTo(InstructionRightHandBig, tHash1);
		
		Invoke("InstantiatePhoton2",0.3f);
	}
	
	/// <summary>
	/// Small shots: each 25 px photon is fired 0.2 s later at speed 300, and FirePhoton2 calls back
	/// while the count is 3 or less. So three are fired (count 0 to 3); the call that then sees 3
	/// moves the hand away and hides the screen 0.8 s later.
	/// </summary>
	void InstantiatePhoton2() {
		if(InstructionPhotonCount <= 2) {
			InstructionPhotonCount ++;
			InstructionRightHandBig.transform.position = new Vector3(-302, -55, InstructionRightHandBig.transform.position.z);
			InstantiateManualPhoton(-292,-65,-4,25,25);
			Invoke("FirePhoton2",0.2f);
		}
		else {
			Hashtable tHash = new Hashtable();
			
			tHash.Add("x", -150);
			tHash.Add("y", -130);
			tHash.Add("time", 0.5f);
			tHash.Add("easeType", iTween.EaseType.linear);
			iTween.MoveTo(InstructionRightHandBig, tHash);
			
			Invoke("HideInstructionScreen",0.8f);
		}
	}
	
	/// <summary>
	/// Removes the hand and slides the three screen parts off to x 400. ChangeStatetoStart then
	/// clears InstructionTime, so Update removes them and schedules COUNTING.
	/// </summary>
	void HideInstructionScreen() {
		Destroy(InstructionRightHandBig.gameObject);
		Hashtable tHash = new Hashtable();
		Hashtable tHash1 = new Hashtable();
		Hashtable tHash2 = new Hashtable();
		
		tHash.Add("x", 400);
		tHash.Add("y", InstructionScreen2.transform.position.y);
		tHash.Add("time", 0.3f);
		tHash.Add("easeType", iTween.EaseType.linear);
		iTween.MoveTo(InstructionScreen2, tHash);
	
		tHash1.Add("x", 400);
		tHash1.Add("y", InstructionScreen2Back.transform.position.y);
		tHash1.Add("time", 0.3f);
		tHash1.Add("easeType", iTween.EaseType.linear);
		iTween.MoveTo(InstructionScreen2Back, tHash1);
		
		tHash2.Add("x", 400);
		tHash2.Add("y", InstructionScreen2Comp3.transform.position.y);
		tHash2.Add("time", 0.3f);
		tHash2.Add("easeType", iTween.EaseType.linear);
		iTween.MoveTo(InstructionScreen2Comp3, tHash2);
		
		Invoke("ChangeStatetoStart", 0.3f);
	}
	
	/// <summary>
	/// Only clears InstructionTime; the state change itself happens in Update.
	/// </summary>
	void ChangeStatetoStart(){
		InstructionTime = false;
	}
	
	/// <summary>
	/// Each Fire method dips the hand 3 units as a press and launches the latest demo photon by
	/// setting its speed and mouseLeft.
	/// </summary>
	void FirePhoton2(){
		InstructionRightHandBig.transform.position = new Vector3(InstructionRightHandBig.transform.position.x, InstructionRightHandBig.transform.position.y - 3, InstructionRightHandBig.transform.position.z);
		photon = (Photon)objPhoton2.gameObject.GetComponent("Photon");
		photon.PhotonSpeed = 300f;
		photon.mouseLeft = true;
		if (InstructionPhotonCount <= 3)
			Invoke("InstantiatePhoton2",0.2f);
	}
	
	/// <summary>
	/// A single launch at speed 200 with no follow-up, since InstantiatePhoton1 already scheduled
	/// the next step.
	/// </summary>
	void FirePhoton1(){
		InstructionRightHandBig.transform.position = new Vector3(InstructionRightHandBig.transform.position.x, InstructionRightHandBig.transform.position.y - 3, InstructionRightHandBig.transform.position.z);
		photon = (Photon)objPhoton2.gameObject.GetComponent("Photon");
		photon.PhotonSpeed = 200f;
		photon.mouseLeft = true;
	}
	
	/// <summary>
	/// Big-shot launch at speed 200; chains back to InstantiatePhoton while the count is 2 or less.
	/// </summary>
	void FirePhoton() {
		InstructionRightHandBig.transform.position = new Vector3(InstructionRightHandBig.transform.position.x, InstructionRightHandBig.transform.position.y - 3, InstructionRightHandBig.transform.position.z);
		photon = (Photon)objPhoton2.gameObject.GetComponent("Photon");
		photon.PhotonSpeed = 200f;
		photon.mouseLeft = true;
		if(InstructionPhotonCount <= 2)
			Invoke("InstantiatePhoton",0.5f);
	}

	/// <summary>
	/// Counts the skill-score display up from lastSkillScore in steps of 50 every 0.01 s until it
	/// passes BonusSkillScore, or stops early once State reaches LEADERBOARDDISPLAY. The fix-up
	/// after the loop applies only when the break left i below the score. It then records the score
	/// and clears isSkillScoreRackingRunning, so START starts a new run that continues from there.
	/// </summary>
	IEnumerator RackCredits() {
		int i = 0;
        i = lastSkillScore;
		while(i <= BonusSkillScore){
			txtSkillScoreBoard.Text = i.ToString("0,0");
            yield return new WaitForSeconds(0.01f);
			if(State == TotalBlastBonusState.LEADERBOARDDISPLAY) {
				break;
			}
			i += 50;
		}
		if(i < BonusSkillScore ) {
			txtSkillScoreBoard.Text = BonusSkillScore.ToString("0,0");
		}
		lastSkillScore = BonusSkillScore;
		this.StopCoroutine("RackCredits");
        isSkillScoreRackingRunning = false;
	}
	
	/// <summary>
	/// Spawns one enemy ship, with the roll of 1 to 8 picking both the prefab and the side. Rolls 1
	/// to 4 use SpaceShip1-4 at x 500, rolls 5 to 8 use SpaceShip5-8 at x -1000, each at a random y
	/// between the GameConstants limits and z -4.
	/// </summary>
	public void GenerateShips() {
		leftOrright = UnityEngine.Random.Range (1, 9);
		y = UnityEngine.Random.Range(GameConstants.BT_MIN_ENEMY_START_Y, GameConstants.BT_MAX_ENEMY_START_Y);
		z = -4;
		if (leftOrright <= 4) {
			x = 500;			//Out of Screen x co-ordinate
			switch (leftOrright) {
			case 1:
				GameObject move = (GameObject)Instantiate(SpaceShip1,new Vector3(x, y, z), Quaternion.identity);
				break;
			case 2:
				GameObject move1 = (GameObject)Instantiate(SpaceShip2,new Vector3(x, y, z), Quaternion.identity);
				break;
			case 3:
				GameObject move2 = (GameObject)Instantiate(SpaceShip3,new Vector3(x, y, z), Quaternion.identity);
				break;
			case 4:
				GameObject move3 = (GameObject)Instantiate(SpaceShip4,new Vector3(x, y, z), Quaternion.identity);
				break;
			}
		}
		else {
			x = -1000;			//Out of Screen x co-ordinate
            switch (leftOrright) {
			case 5:
				GameObject move = (GameObject)Instantiate(SpaceShip5,new Vector3(x, y, z), Quaternion.identity);
				break;
			case 6:
				GameObject move1 = (GameObject)Instantiate(SpaceShip6,new Vector3(x, y, z), Quaternion.identity);
				break;
			case 7:
				GameObject move2 = (GameObject)Instantiate(SpaceShip7,new Vector3(x, y, z), Quaternion.identity);
				break;
			case 8:
				GameObject move3 = (GameObject)Instantiate(SpaceShip8,new Vector3(x, y, z), Quaternion.identity);
				break;
			}
		}
	}
}
