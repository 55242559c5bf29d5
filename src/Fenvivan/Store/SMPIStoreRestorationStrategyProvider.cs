using System.Collections.Generic;

namespace Fenvivan.Store
{
    /// <summary>
    /// Holds the restoration strategies, one per restorable item, in the order they were added.
    /// </summary>
    public interface SMPIStoreRestorationStrategyProvider
    {
        void AddRestorationStrategy(SMPIRestorationStrategy strategy);

        List<SMPIRestorationStrategy> GetRestorationStrategies();
    }
}
