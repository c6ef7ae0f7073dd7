/*
 * Keeps four fixed wave lists and points CurrentRegion at one of them, calling RefreshActiveWave
 * after every selection. The constructor selects region 1, so CurrentRegion refers to the first
 * list from the start. CurrentRegion hands out the stored list itself, so callers that add waves
 * change that region's contents.
 */
using System.Collections.Generic;

namespace VirtualControlPanel.Communications.Simulator.Models.AC
{
    public partial class RegionManager
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Wave activeWave;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.IList<Wave> currentRegion;


        private IList<Wave> firstRegion;
        private IList<Wave> secondRegion;
        private IList<Wave> thirdRegion;
        private IList<Wave> fourthRegion;


        public RegionManager()
        {
            this.firstRegion = new List<Wave>();
            this.secondRegion = new List<Wave>();
            this.thirdRegion = new List<Wave>();
            this.fourthRegion = new List<Wave>();
            this.SelectRegion(1);
        }

        public Wave ActiveWave
        {
            get
            {
                return this.activeWave;
            }
            private set
            {
                this.activeWave = value;
            }
        }

        public IList<Wave> CurrentRegion
        {
            get
            {
                return this.currentRegion;
            }
            private set
            {
                this.currentRegion = value;
            }
        }

        /// <summary>
        /// Only 1 to 4 switch lists; any other number keeps the current region but still calls
        /// RefreshActiveWave.
        /// </summary>
        public void SelectRegion(int region)
        {
            if (region == 1)
            {
                this.CurrentRegion = this.firstRegion;
            }
            else if (region == 2)
            {
                this.CurrentRegion = this.secondRegion;
            }
            else if (region == 3)
            {
                this.CurrentRegion = this.thirdRegion;
            }
            else if (region == 4)
            {
                this.CurrentRegion = this.fourthRegion;
            }
            this.RefreshActiveWave();
        }
    }
}
