/*
 * Defines three closed sets of named constants: events sent to a player controller, the states
 * that controller can be in, and kinds of player. Each is a sealed class whose only instances are
 * its own static readonly fields. The constructors are private and neither Equals nor == is
 * overridden, so values are compared by reference, which works because each name exists as exactly
 * one object. ToString returns the text each instance was created with, which is handy for
 * logging.
 */
using UnityEngine;

/// <summary>
/// The instances are created once, when the class is first used, and no other code can create more,
/// so a new event kind needs a new field here.
/// </summary>
public sealed class PlayerControllerStateEventType
{
    public static readonly PlayerControllerStateEventType ActionCancel = new PlayerControllerStateEventType("ActionCancel");
    public static readonly PlayerControllerStateEventType ActionComplete = new PlayerControllerStateEventType("ActionComplete");
    public static readonly PlayerControllerStateEventType AttackRequest = new PlayerControllerStateEventType("AttackRequest");
    public static readonly PlayerControllerStateEventType DuckRequest = new PlayerControllerStateEventType("DuckRequest");
    public static readonly PlayerControllerStateEventType JumpRequest = new PlayerControllerStateEventType("JumpRequest");
    public static readonly PlayerControllerStateEventType MoveRequest = new PlayerControllerStateEventType("MoveRequest");
    public static readonly PlayerControllerStateEventType SleepRequest = new PlayerControllerStateEventType("SleepRequest");
    public static readonly PlayerControllerStateEventType TauntRequest = new PlayerControllerStateEventType("TauntRequest");
    public static readonly PlayerControllerStateEventType WaitRequest = new PlayerControllerStateEventType("WaitRequest");
    public static readonly PlayerControllerStateEventType WaitVisibleRequest = new PlayerControllerStateEventType("WaitVisibleRequest");
    public static readonly PlayerControllerStateEventType AwakenRequest = new PlayerControllerStateEventType("AwakenRequest");

    private readonly string name;

    private PlayerControllerStateEventType(string name)
    {
        this.name = name;
    }

    public override string ToString()
    {
        return name;
    }
}

/// <summary>
/// This class follows the same pattern as the event type; being a reference type, a variable of it
/// can be null until one of these states is assigned.
/// </summary>
public sealed class PlayerControllerStateType
{
    public static readonly PlayerControllerStateType Init = new PlayerControllerStateType("Init");
    public static readonly PlayerControllerStateType Default = new PlayerControllerStateType("Default");
    public static readonly PlayerControllerStateType Attacking = new PlayerControllerStateType("Attacking");
    public static readonly PlayerControllerStateType Ducking = new PlayerControllerStateType("Ducking");
    public static readonly PlayerControllerStateType FindingEnemy = new PlayerControllerStateType("FindingEnemy");
    public static readonly PlayerControllerStateType Jumping = new PlayerControllerStateType("Jumping");
    public static readonly PlayerControllerStateType Moving = new PlayerControllerStateType("Moving");
    public static readonly PlayerControllerStateType Sleeping = new PlayerControllerStateType("Sleeping");
    public static readonly PlayerControllerStateType Taunting = new PlayerControllerStateType("Taunting");
    public static readonly PlayerControllerStateType Waiting = new PlayerControllerStateType("Waiting");
    public static readonly PlayerControllerStateType WaitingVisible = new PlayerControllerStateType("WaitingVisible");

    private readonly string name;

    private PlayerControllerStateType(string name)
    {
        this.name = name;
    }

    public override string ToString()
    {
        return name;
    }
}

public sealed class PlayerType
{
    /// <summary>
    /// ToString returns the text passed in, not the field name: LOCAL_PLAYER.ToString() gives
    /// "localPlayer" and NPC.ToString() gives "npc".
    /// </summary>
    public static readonly PlayerType LOCAL_PLAYER = new PlayerType("localPlayer");
    public static readonly PlayerType NPC = new PlayerType("npc");

    private readonly string name;

    private PlayerType(string name)
    {
        this.name = name;
    }

    public override string ToString()
    {
        return name;
    }
}
