namespace fsm
{
    /// <summary>
    /// A transition between two animation states, taken when its trigger is set.
    /// </summary>
    public class AnimTransition
    {
        public AnimState from;
        public AnimState target;
        public float duration;
        public bool trigger;

        public AnimTransition(AnimState _from, AnimState _target, float _duration)
        {
            from = _from;
            target = _target;
            duration = _duration;
        }
    }
}
