namespace DortaLix
{
    /// <summary>
    /// Runs its actions in sequence, then again from the start: forever, or a given number of
    /// rounds (none when the number is not positive).
    /// </summary>
    public class ActionRepeat : ActionSequence
    {
        private int rounds;
        private readonly bool forever;

        public ActionRepeat(params Action[] actions) : base(actions)
        {
            forever = true;
        }

        public ActionRepeat(int rounds, params Action[] actions) : base(actions)
        {
            this.rounds = rounds;
        }

        public override void Update()
        {
            if (IsFinished())
                return;
            base.Update();
            if (base.IsFinished())
            {
                if (!forever)
                    rounds--;
                if (forever || rounds > 0)
                    Reset();
            }
        }

        public override bool IsFinished()
        {
            return !forever && rounds <= 0;
        }
    }
}
