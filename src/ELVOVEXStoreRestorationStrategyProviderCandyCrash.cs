using System.Collections.Generic;
using Fenvivan.Store;

namespace FenviVanScripts
{
    /// <summary>
    /// The game's restoration strategies, kept in the order they were added.
    /// </summary>
    public class ELVOVEXStoreRestorationStrategyProviderCandyCrash : SMPIStoreRestorationStrategyProvider
    {
        private List<SMPIRestorationStrategy> _restorationStrategies = new List<SMPIRestorationStrategy>();

        public void AddRestorationStrategy(SMPIRestorationStrategy strategy)
        {
            _restorationStrategies.Add(strategy);
        }

        public List<SMPIRestorationStrategy> GetRestorationStrategies()
        {
            return _restorationStrategies;
        }
    }
}
