/// <summary>
/// A closed set of event names for the game manager's state machine. It is written as a class with
/// a private constructor, so no other values can be created. Each value's ToString returns its
/// name. GameManager passes those strings to AddTransition and CallEventAction, so transitions
/// match on the text, not on the instance.
/// </summary>
public sealed class GameManagerStateEventType {
    
    public static readonly GameManagerStateEventType ActionComplete = new GameManagerStateEventType("ActionComplete");
    public static readonly GameManagerStateEventType CancelLevel = new GameManagerStateEventType("CancelLevel");
    public static readonly GameManagerStateEventType LevelComplete = new GameManagerStateEventType("LevelComplete");
    public static readonly GameManagerStateEventType LevelFail = new GameManagerStateEventType("LevelFail");
    public static readonly GameManagerStateEventType PlayNextLevel = new GameManagerStateEventType("PlayNextLevel");
    public static readonly GameManagerStateEventType StartLevel = new GameManagerStateEventType("StartLevel");
    public static readonly GameManagerStateEventType StartMenu = new GameManagerStateEventType("StartMenu");
    public static readonly GameManagerStateEventType StartTutorial = new GameManagerStateEventType("StartTutorial");

    private readonly string name;

    private GameManagerStateEventType(string name)
    {
        this.name = name;
    }

    public override string ToString()
    {
        return name;
    }
}
