using System.Collections.Generic;
using System.Linq;

namespace VirtualControlPanel.Communications.Simulator.Models.AC
{
    /// <summary>
    /// Adding waves to the current region and keeping the active wave within it.
    /// </summary>
    public partial class RegionManager
    {
        /// <summary>
        /// Adds a wave to the current region; a name already there is refused.
        /// </summary>
        public bool AddWave(string name, IEnumerable<double> points)
        {
            if (this.CurrentRegion.Any(wave => wave.Name == name))
            {
                return false;
            }
            this.CurrentRegion.Add(new Wave(name, points.ToList()));
            this.RefreshActiveWave();
            return true;
        }

        /// <summary>
        /// Keeps the active wave when it is in the current region, otherwise takes the region's
        /// first wave, or none.
        /// </summary>
        private void RefreshActiveWave()
        {
            if (!this.CurrentRegion.Contains(this.ActiveWave))
            {
                this.ActiveWave = this.CurrentRegion.FirstOrDefault();
            }
        }
    }
}
