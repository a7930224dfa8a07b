/// <summary>
/// Animator requests, in the pattern of PlayerControllerStateEventType: one shared instance a value.
/// </summary>
public sealed class PlayerAnimatorStateEventType
{
    /// <summary>
    /// Each value is one shared instance and the class does not override Equals, so two values
    /// match only by reference; ToString gives the name, the string form that State's transition
    /// table is keyed by.
    /// </summary>
    public static readonly PlayerAnimatorStateEventType AttackRequest = new PlayerAnimatorStateEventType("AttackRequest");
    public static readonly PlayerAnimatorStateEventType DuckRequest = new PlayerAnimatorStateEventType("DuckRequest");
    public static readonly PlayerAnimatorStateEventType StandRequest = new PlayerAnimatorStateEventType("StandRequest");
    public static readonly PlayerAnimatorStateEventType TauntRequest = new PlayerAnimatorStateEventType("TauntRequest");
    public static readonly PlayerAnimatorStateEventType JumpRequest = new PlayerAnimatorStateEventType("JumpRequest");
    public static readonly PlayerAnimatorStateEventType HitReactRequest = new PlayerAnimatorStateEventType("HitReactRequest");
    public static readonly PlayerAnimatorStateEventType ActionComplete = new PlayerAnimatorStateEventType("ActionComplete");
    public static readonly PlayerAnimatorStateEventType RecoverRequest = new PlayerAnimatorStateEventType("RecoverRequest");
    public static readonly PlayerAnimatorStateEventType DieRequest = new PlayerAnimatorStateEventType("DieRequest");

    /// <summary>
    /// Each name is spelled the same as the field that holds its instance, so a value prints as its
    /// field name.
    /// </summary>
    private readonly string name;

    /// <summary>
    /// The constructor is private, so the nine fields above are the only values that exist.
    /// </summary>
    private PlayerAnimatorStateEventType(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// This is the string to pass wherever an event type is expected as a string.
    /// </summary>
    public override string ToString()
    {
        return name;
    }
}
