/// <summary>
/// Animator states, in the pattern of PlayerControllerStateType: one shared instance a value.
/// </summary>
public sealed class PlayerAnimatorStateType
{
    /// <summary>
    /// Eight shared instances, compared by reference. Each prints the name of its own field through
    /// ToString.
    /// </summary>
    public static readonly PlayerAnimatorStateType Default = new PlayerAnimatorStateType("Default");
    public static readonly PlayerAnimatorStateType Attacking = new PlayerAnimatorStateType("Attacking");
    public static readonly PlayerAnimatorStateType HitReacting = new PlayerAnimatorStateType("HitReacting");
    public static readonly PlayerAnimatorStateType Recovering = new PlayerAnimatorStateType("Recovering");
    public static readonly PlayerAnimatorStateType Dying = new PlayerAnimatorStateType("Dying");
    public static readonly PlayerAnimatorStateType Ducking = new PlayerAnimatorStateType("Ducking");
    public static readonly PlayerAnimatorStateType Taunting = new PlayerAnimatorStateType("Taunting");
    public static readonly PlayerAnimatorStateType Moving = new PlayerAnimatorStateType("Moving");

    private readonly string name;

    /// <summary>
    /// The constructor is private, so no state exists beyond these eight.
    /// </summary>
    private PlayerAnimatorStateType(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// This is the string to use as a State name.
    /// </summary>
    public override string ToString()
    {
        return name;
    }
}
