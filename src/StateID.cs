public enum StateID
{
    /// <summary>
    /// Members line up by name and position with Transition's members.
    /// </summary>
    NullStateID,  //Use this ID for transitions you want to stay in the FSM, but don't change state
    Born,
    Move,
    Rote,
    Idle,
    BeHurt,
    Fill,
    Atk,
    Spell,
    Die
}
