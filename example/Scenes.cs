// The host's part (not the game): the two scenes the scripts run in, as the engine's editor would
// hold them. "blank" holds BlankScreen; "TotalBlast" holds every object and prefab the scripts
// look up by name, with the inspector fields they need, and a BlankScreen that reloads it whenever
// the window regains focus. Art is blank: sprites have a size only.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Made by Register and handed to Features by BuildTotalBlast, so Register must run before
    /// TotalBlast is built, as Program.Start does.
    /// </summary>
    static GameObject manualPhoton, instructionPhoton;
    /// <summary>
    /// Index i holds the prefab SpaceShip(i+1), and BuildTotalBlast assigns it to
    /// Features.SpaceShip(i+1) in the same order.
    /// </summary>
    static readonly GameObject[] spaceShips = new GameObject[8];

    /// <summary>
    /// BuildTotalBlast gives each name its own GameObject with an AudioSource, named exactly as
    /// listed.
    /// </summary>
    static readonly string[] sounds =
    {
        "Audio_5FinalWarning", "Audio_Ace", "Audio_AlertOnly", "Audio_AlienAttackAnticipation", "Audio_BG_ReelSpin",
        "Audio_Bigwin", "Audio_BonusBackGround", "Audio_BonusBlast", "Audio_BonusRackUp", "Audio_BonusWindUp", "Audio_Coinin",
        "Audio_Credits_RollUp_End", "Audio_Credits_RollUp_Intro", "Audio_FSActivated", "Audio_FSAnticipation1",
        "Audio_FSAnticipation2", "Audio_FSAquiringTargets", "Audio_FSBonusWon", "Audio_FSFreeMusic", "Audio_FSMoveDown",
        "Audio_FSMoveUp", "Audio_FSWildFound", "Audio_FiveofaKind", "Audio_GoodGame", "Audio_GrowShot1", "Audio_GrowShot2",
        "Audio_Majestic", "Audio_PickemBackGround", "Audio_PlanetWeaponExpand", "Audio_ReelStop", "Audio_Rookie",
        "Audio_ShieldReady", "Audio_SpinClick", "Audio_T1", "Audio_TotalBox", "Audio_Veteran", "Audio_WarmHole", "Audio_hitShip"
    };

    /// <summary>
    /// Each path becomes a SpriteText prefab named after the part behind the first '/':
    /// TotalBlastBonus/Shooter1Text gives Shooter1Text. A path with no '/' keeps its whole name,
    /// because IndexOf returns -1 and Substring(0) follows.
    /// </summary>
    static readonly string[] textPrefabs =
    {
        "LeaderBoardText", "PickemScoreText", "CreditsRackUpText", "TotalBlastBonus/Shooter1Text", "TotalBlastBonus/Shooter2Text",
        "TotalBlastBonus/Shooter3Text", "TotalBlastBonus/Shooter1CreditsText", "TotalBlastBonus/Shooter2CreditsText",
        "TotalBlastBonus/Shooter3CreditsText", "TotalBlastBonus/ShooterTotal", "TotalBlastBonus/ShooterTotalCreditsText"
    };

    /// <summary>
    /// Registers the scenes and the prefabs; missing art loads as a blank sprite.
    /// </summary>
    public static void Register()
    {
        // Any art that is asked for but missing becomes a 64x64 PackedSprite at the origin with no
        // parent, named as requested.
        Host.MissingArt = name => Sprite(name, 64, 64, 0, 0, 0, null);
        // Scenes are registered as builders that run when the scene is loaded; blank holds nothing
        // but BlankScreen.
        Host.RegisterScene("blank", () => new GameObject("BlankScreen").AddComponent<BlankScreen>());
        Host.RegisterScene("TotalBlast", BuildTotalBlast);

        Prefab("SearchingBox", Sprite("SearchingBox", 60, 60, 0, 0, 0, null)).AddComponent<SearchingBox>();
        Prefab("LeaderBoard", new GameObject("LeaderBoard")).AddComponent<FetchLeaderBoard1>();
        foreach (string path in textPrefabs)
            Prefab(path, new GameObject(path.Substring(path.IndexOf('/') + 1))).AddComponent<SpriteText>();
        // Carries a SpriteText because Photon sets its Text to the points scored on a hit.
        GameObject skillScoreText = Prefab("TotalBlastBonus/SkillScoreText", new GameObject("SkillScoreText"));
        skillScoreText.AddComponent<SpriteText>();
        skillScoreText.AddComponent<SkillScoreText>();
        // Eight pick'em ship prefabs: kinds 1 to 4, each in a Left and a Right version, named like
        // TotalBlastBonus/PickemShip3Right.
        for (int kind = 1; kind <= 4; kind++)
            foreach (string side in new[] { "Left", "Right" })
            {
                GameObject ship = Prefab("TotalBlastBonus/PickemShip" + kind + side, Sprite("PickemShip" + kind + side, 100, 50, 0, 0, 0, null));
                ship.AddComponent<PickemShips>();
                // The centre (50,25) is half of the 100x50 sprite, which puts the 30-radius sphere
                // at the middle of a sprite anchored at its lower-left corner.
                Collider(ship, 30, new Vector3(50, 25, 0));
            }

        manualPhoton = Prefab("ManualPhoton", PhotonObject("ManualPhoton"));
        instructionPhoton = Prefab("InstructionPhoton", PhotonObject("InstructionPhoton"));
        GameObject[] explosions = new GameObject[3];
        for (int i = 0; i < 3; i++)
            explosions[i] = Prefab("Explosion" + i, Sprite("Explosion" + i, 80, 80, 0, 0, 0, null));
        // All eight ships share the same three explosion prefabs; Photon instantiates Explosion on
        // a hit.
        for (int i = 0; i < 8; i++)
        {
            GameObject ship = Prefab("SpaceShip" + (i + 1), Sprite("SpaceShip" + (i + 1), 80, 40, 0, 0, 0, null));
            SpaceShip spaceShip = ship.AddComponent<SpaceShip>();
            spaceShip.Explosion = explosions[0];
            spaceShip.Explosion1 = explosions[1];
            spaceShip.Explosion2 = explosions[2];
            // As for the pick'em ships, (40,20) is half of the 80x40 sprite.
            Collider(ship, 30, new Vector3(40, 20, 0));
            spaceShips[i] = ship;
        }
    }

    /// <summary>
    /// The photon is a 20x20 sprite with a 5-radius sphere at its origin. Unity reports collider
    /// contacts only when one of the pair has a Rigidbody, and here the photon carries it while the
    /// ships do not.
    /// </summary>
    static GameObject PhotonObject(string name)
    {
        GameObject photon = Sprite(name, 20, 20, 0, 0, 0, null);
        photon.AddComponent<Photon>();
        photon.AddComponent<Rigidbody>();
        Collider(photon, 5, Vector3.zero);
        photon.AddComponent<EZScreenPlacement>();
        return photon;
    }

    /// <summary>
    /// Returns the object it registered, so a caller can go on to add components to the prefab.
    /// </summary>
    static GameObject Prefab(string path, GameObject gameObject)
    {
        Host.RegisterPrefab(path, gameObject);
        return gameObject;
    }

    /// <summary>
    /// The radius and centre are in the object's local space.
    /// </summary>
    static void Collider(GameObject gameObject, float radius, Vector3 center)
    {
        SphereCollider collider = gameObject.AddComponent<SphereCollider>();
        collider.radius = radius;
        collider.center = center;
    }

    /// <summary>
    /// The parent is set before the position, and position is a world position, so the object ends
    /// up at the given coordinates whatever the parent's place. Reel1-1Pos at (-700,180,2) under
    /// BaseGameBG at (-282,0,0) sits at world (-700,180,2), which is local (-418,180,2).
    /// </summary>
    static GameObject Sprite(string name, float width, float height, float x, float y, float z, Transform parent)
    {
        GameObject gameObject = new GameObject(name);
        PackedSprite sprite = gameObject.AddComponent<PackedSprite>();
        sprite.width = width;
        sprite.height = height;
        gameObject.transform.parent = parent;
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    /// <summary>
    /// The z of -4 puts the text in front of the boards it labels, which sit at z 4.
    /// </summary>
    static void SpriteText(string name, float x, float y)
    {
        GameObject text = new GameObject(name);
        text.AddComponent<SpriteText>();
        text.transform.position = new Vector3(x, y, -4);
    }

    /// <summary>
    /// A GUIText placed by CustomScreenPlacement at a pixel offset from the screen's centre.
    /// </summary>
    static void GuiText(string name, float x, float y)
    {
        GameObject text = new GameObject(name);
        text.AddComponent<GUIText>();
        CustomScreenPlacement placement = text.AddComponent<CustomScreenPlacement>();
        placement.X = x;
        placement.Y = y;
    }

    /// <summary>
    /// Reels 1..5 stand 180 apart from x -700; rows are 130 apart from y 180 down.
    /// </summary>
    static void BuildTotalBlast()
    {
        // x and y match the centre of BaseGameBG and the other 1024x768 backdrops. A z of -40 puts
        // the camera in front of every object here, which lie between z -4 and 5.
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(-282, 0, -40);

        new GameObject("BlankScreen").AddComponent<BlankScreen>();
        // Game and GameData share one object: Game.Start reads GameData with GetComponent, and
        // ProView finds the object by the name Game.
        GameObject game = new GameObject("Game");
        game.AddComponent<Game>();
        game.AddComponent<GameData>();
        foreach (string sound in sounds)
            new GameObject(sound).AddComponent<AudioSource>();

        // Two row-1 markers 180 apart (-700 and -520) and a row-4 marker three rows of 130 lower
        // (180 - 390 = -210) give the spacing from which Reel measures its geometry.
        Transform baseGame = Sprite("BaseGameBG", 1024, 768, -282, 0, 0, null).transform;
        Sprite("Reel1-1Pos", 160, 130, -700, 180, 2, baseGame);
        Sprite("Reel2-1Pos", 160, 130, -520, 180, 2, baseGame);
        Sprite("Reel1-4Pos", 160, 130, -700, -210, 2, baseGame);
        for (int number = 1; number <= 5; number++)
        {
            GameObject reel = new GameObject("Reel" + number);
            reel.transform.parent = baseGame;
            // Game.Start stores each reel at ReelNumber - 1, so the numbers 1 to 5 must each
            // appear once.
            reel.AddComponent<Reel>().ReelNumber = number;
        }

        // It starts at the place FreeSpins slides it into, using the same constants.
        Transform freeSpinReels = Sprite("FreeSpinReelBkg", 1024, 768, GameConstants.FS_REEL_BKG_XPOS, GameConstants.FS_REEL_BKG_YPOS, 2, null).transform;
        Sprite("FSReel1-1pos", 160, 130, -700, 180, 2, freeSpinReels);
        Sprite("FSReel2-1pos", 160, 130, -520, 180, 2, freeSpinReels);
        Sprite("FSReel1-4pos", 160, 130, -700, -210, 2, freeSpinReels);
        // FSWinhilte lies 5 left and 5 below the row-1 marker and is 10 larger each way, so it
        // spans x -705 to -535 around the marker's -700 to -540.
        Sprite("FSWinhilte", 170, 140, -705, 175, 1, freeSpinReels);
        for (int number = 1; number <= 5; number++)
        {
            GameObject reel = new GameObject("FSReel" + number);
            reel.transform.parent = freeSpinReels;
            reel.AddComponent<FSReel>().ReelNumber = number;
        }
        Sprite("FSSearchingBackground", 1024, 768, -282, 0, 4, null);
        Sprite("iDeckFreeSpin", 1024, 120, -282, -340, 4, null);

        new GameObject("iDeck").AddComponent<iDeck>();
        // The names match the Button names iDeck creates for Spin, Pays and Close.
        Sprite("SpinButton", 100, 60, 60, -370, -2, null);
        Sprite("PaysBtn", 80, 40, -760, -370, -2, null);
        Sprite("CloseButton", 80, 40, -640, -370, 5, null);
        Sprite("GaffMenu", 60, 30, 150, 340, -2, null).AddComponent<GaffMenu>();

        // The names must match the GameObject.Find calls in Game.Start and ProView.Start, which
        // use the result at once. x and y are pixel offsets from the screen's centre.
        GuiText("txtCredits", -300, -350);
        GuiText("txtWinCredits", 100, -350);
        GuiText("txtFreeSpinsRemaining", 300, -350);
        GuiText("GamePaysText", 0, -300);
        GuiText("LinePaysText", 0, -320);
        GuiText("GameText", 0, 300);
        new GameObject("SymbolAnimator").AddComponent<ProView>();

        // Built with Sprite, so it has the PackedSprite that MngAnimationManager plays and stops.
        GameObject animGoodLuck = Sprite("AnimGoodLuck", 300, 80, -432, 250, -3, null);
        animGoodLuck.AddComponent<MngAnimationManager>();
        animGoodLuck.AddComponent<AnimGoodLuck>();
        // Game.Start finds BigWin with FindObjectOfType, which returns only active objects, so it
        // has to be active at the start. PaySpin activates it again for a big win.
        Sprite("BigWin", 200, 100, -382, -50, -4, null).AddComponent<BigWin>();
        Sprite("Frame_Mask", 1024, 768, -282, 0, -0.5f, null);

        Sprite("iDeckBonus", 1024, 120, -282, -340, 3, null);
        // An empty marker on the same y and z as iDeckBonus, 482 to the right of its x of -282.
        new GameObject("HiddenIdeckRightPos").transform.position = new Vector3(200, -340, 3);
        Sprite("SkillScoreBoard", 200, 50, -580, 334, 4, null);
        Sprite("TimeScoreBoard", 200, 50, 18, 334, 4, null);
        Sprite("BonusScoreBoard", 300, 60, -282, 329, 4, null);
        Sprite("ShooterScore", 600, 300, -282, 50, 4, null);
        Sprite("PickemPrizeImage", 300, 80, -282, 300, 4, null);
        Sprite("FadedShip", 44, 18, -330, 340, 4, null);
        SpriteText("txtSkillScoreBoard", -580, 334);
        SpriteText("txtTimeScoreBoard", 18, 334);
        SpriteText("RookieText", -330, 300);
        SpriteText("VeteranText", -210, 300);
        SpriteText("AceText", -90, 300);

        // The ship prefabs go to SpaceShip1 to SpaceShip8 in order, and the two pick'em lists
        // start empty rather than null.
        Features features = new GameObject("Features").AddComponent<Features>();
        features.ManualPhoton = manualPhoton;
        features.InstructionPhoton = instructionPhoton;
        features.SpaceShip1 = spaceShips[0];
        features.SpaceShip2 = spaceShips[1];
        features.SpaceShip3 = spaceShips[2];
        features.SpaceShip4 = spaceShips[3];
        features.SpaceShip5 = spaceShips[4];
        features.SpaceShip6 = spaceShips[5];
        features.SpaceShip7 = spaceShips[6];
        features.SpaceShip8 = spaceShips[7];
        features.RandomPickemList = new List<int>();
        features.PickemShipPositions = new List<Vector2>();
        new GameObject("FreeSpins").AddComponent<FreeSpins>();

        new GameObject("UIManager").AddComponent<UIManager>();
        UIBtnWWW webLink = UIBtnWWW.Create("WebLinkButton", new Vector3(100, 290, -2));
        // The URL comes from Host.Setting, so a WebLinkURL=... argument to Program overrides it.
        webLink.URL = Host.Setting("WebLinkURL");
        webLink.delay = 0.5f;
        UIActionBtn.Create("ActionButton", new Vector3(-60, 290, -2));
    }
}
