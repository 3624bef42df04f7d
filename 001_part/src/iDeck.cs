using UnityEngine;

/// <summary>
/// The base game's buttons. Spin starts a spin when released in IDEAL, and when pressed stops the
/// turning reels (SPIN) or the free spins' play (FREESPINS). Pays opens the help screen with its
/// leaderboard, Close shuts it. Each button is enabled by the game's state.
/// </summary>
public class iDeck : MonoBehaviour
{
    Button spinButton;
    Button paysButton;
    Button closeButton;
    GameState buttonsState;

    Game game;
    FreeSpins freeSpins;
    FetchLeaderBoard leaderBoard;

    void Start()
    {
        game = (Game)FindObjectOfType(typeof(Game));
        freeSpins = (FreeSpins)FindObjectOfType(typeof(FreeSpins));

        spinButton = new Button("SpinButton");
        paysButton = new Button("PaysBtn");
        closeButton = new Button("CloseButton");
        spinButton.Initialize();
        paysButton.Initialize();
        closeButton.Initialize();
        spinButton.OnButtonPressed += SpinPressed;
        spinButton.OnButtonReleased += SpinReleased;
        paysButton.OnButtonReleased += PaysReleased;
        closeButton.OnButtonReleased += CloseReleased;
        EnableDisableButtons();
    }

    /// <summary>
    /// The buttons follow every change of state, including those made without a call here.
    /// </summary>
    void Update()
    {
        if (Game.State != buttonsState)
            EnableDisableButtons();
    }

    void OnGUI()
    {
        spinButton.OnGUI();
        paysButton.OnGUI();
        closeButton.OnGUI();
    }

    public void EnableDisableButtons()
    {
        buttonsState = Game.State;
        bool spinUsable = buttonsState == GameState.IDEAL || buttonsState == GameState.SPIN || buttonsState == GameState.FREESPINS;
        spinButton.ButtonState = spinUsable ? ButtonState.ENABLED : ButtonState.DISABLED;
        paysButton.ButtonState = buttonsState == GameState.IDEAL ? ButtonState.ENABLED : ButtonState.DISABLED;
        closeButton.ButtonState = buttonsState == GameState.HELP ? ButtonState.ENABLED : ButtonState.DISABLED;
    }

    void SpinPressed(ButtonArgs args)
    {
        if (Game.State == GameState.SPIN)
            game.StopSpin();
        else if (Game.State == GameState.FREESPINS)
            freeSpins.StopGamePlay();
    }

    void SpinReleased(ButtonArgs args)
    {
        if (Game.State == GameState.IDEAL)
            game.Spin();
    }

    /// <summary>
    /// Each visit to help gets a new leaderboard, so its Start runs again.
    /// </summary>
    void PaysReleased(ButtonArgs args)
    {
        if (Game.State != GameState.IDEAL)
            return;
        Game.State = GameState.HELP;
        leaderBoard = new GameObject("HelpLeaderBoard").AddComponent<FetchLeaderBoard>();
    }

    void CloseReleased(ButtonArgs args)
    {
        if (Game.State != GameState.HELP)
            return;
        leaderBoard.ClearLeaderBoard();
        Destroy(leaderBoard.gameObject);
        Game.State = GameState.IDEAL;
    }
}
