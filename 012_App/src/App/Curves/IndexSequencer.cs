/*
 * Plays a SequenceData's points in stored order, reporting each point's own time and value
 * unchanged; the base runner's timer advances index, Reset returns it to the first point, and the
 * start, tick and stop hooks do nothing.
 */
using System.Linq;

namespace App.Curves
{
    internal class IndexSequencer : SequenceRunnerBase
    {
        public IndexSequencer(SequenceData data) : base(data)
        {
        }

        public override void Restart()
        {
            base.Restart();
        }

        protected override void Reset()
        {
            index = 0;
        }

        protected override SequencePoint GetCurrentPoint()
        {
            ValuePoint element = GetPoints().ElementAt(index);
            return new SequencePoint(element.GetTime(), element.GetValue());
        }

        protected override void OnStop()
        {

        }

        protected override void OnTick()
        {

        }

        protected override void OnStart()
        {

        }
    }
}
