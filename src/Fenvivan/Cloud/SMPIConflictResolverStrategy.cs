namespace Fenvivan.Cloud
{
    /// <summary>
    /// Compares the pulled cloud data with the local data and applies the chosen side.
    /// </summary>
    public interface SMPIConflictResolverStrategy
    {
        ELVOVEXCloudConstant.CloudConflictResult FindConflict(object cloudData);

        void ResolveByTakingCloudData(object cloudData);

        void ResolveByTakingLocalData();
    }
}
