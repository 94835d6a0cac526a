public enum Transition
{
    /// <summary>
    /// Members line up by name and position with StateID's members.
    /// </summary>
    NullTransition, // Use this transition to represent a non-existing transition in your system
    Born,
    Move,
    Rote,
    Idle,
    BeHurt,
    Fill,
    Atk,
    Spell,//技能
    Die
}
