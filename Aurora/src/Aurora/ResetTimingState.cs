using System.Collections.Generic;
using Aurora.Utilities;

namespace Aurora
{
    /// <summary>Timing state of one reset: the outer stage timings, the simulation's wall time and the reset log session.</summary>
    internal struct ResetTimingState
    {
        public List<KeyValuePair<string, long>> outerStageTimings;
        public long auroraSimulationWallMs;
        public bool resetLogSessionClosed;
        public ResetDebugLog.ResetLogSessionProfile resetLogProfile;
    }
}
