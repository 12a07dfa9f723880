namespace fsm
{
    /// <summary>
    /// An animation state machine: the state it is in.
    /// </summary>
    public class StateMachine
    {
        public AnimState current;
    }
}
