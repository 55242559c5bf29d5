/*
 * Lists the three verdicts a conflict check returns when comparing local and cloud data.
 */
using UnityEngine;

namespace Fenvivan.Cloud
{
    public class ELVOVEXCloudConstant {
        public enum CloudConflictResult{
            CLOUD_DATA_BIGGER,
            LOCAL_DATA_BIGGER,
            CONFLICT_LOCAL_CLOUD,
        }

	}
}
