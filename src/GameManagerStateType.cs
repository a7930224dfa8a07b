/// <summary>
/// The fixed set of game manager state names, built the same way as GameManagerStateEventType.
/// GameManagerState.Create and AddTransition receive the ToString text, and AddState keys the
/// dictionary by state Name. Matching therefore uses the string passed to each constructor, not the
/// field name, and two fields must never share a string.
/// </summary>
public sealed class GameManagerStateType {
    
    public static readonly GameManagerStateType InitState = new GameManagerStateType("InitState");
    public static readonly GameManagerStateType CancelLevelState = new GameManagerStateType("CancelLevelState");
    public static readonly GameManagerStateType GameOverState = new GameManagerStateType("GameOverState");
    public static readonly GameManagerStateType MainMenuState = new GameManagerStateType("MainMenuState");
    public static readonly GameManagerStateType LoadLevelState = new GameManagerStateType("LoadLevelState");
    public static readonly GameManagerStateType PlayLevelState = new GameManagerStateType("PlayLevelState");
    public static readonly GameManagerStateType ShowResultsState = new GameManagerStateType("ShowResultsState");
    public static readonly GameManagerStateType TutorialState = new GameManagerStateType("TurorialState");

    private readonly string name;

    private GameManagerStateType(string name)
    {
        this.name = name;
    }

    public override string ToString()
    {
        return name;
    }
}
