using System;
using System.Collections.Generic;

namespace Fenvivan.Store
{
    /// <summary>
    /// Told by ELVOVEXStoreRestorationManager when every restoration strategy has run.
    /// </summary>
    public interface SMPIEndingRestorationDelegate
    {
        void DidFinishAllRestoration(List<String> items);
    }
}
