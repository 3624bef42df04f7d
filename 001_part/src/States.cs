/// <summary>
/// The base game's state, set by Game, Features, FreeSpins and iDeck.
/// </summary>
public enum GameState
{
    IDEAL,
    SPIN,
    STOP,
    FREESPINS,
    BONUS,
    HELP
}

public enum ReelState
{
    IDEAL,
    SPIN,
    STOPPED,
    CELEBRATION
}

public enum FreeSpinState
{
    NONE,
    STARTSPIN,
    SPINNING,
    STOP,
    CELEBRATION,
    SEARCHING,
    COMPLETED
}

public enum ButtonState
{
    ENABLED,
    DISABLED,
    PRESSED
}
