namespace Fenvivan.Cloud
{
    /// <summary>
    /// Picks the cloud strategy of the platform the game is built for and hands every call on to it.
    /// </summary>
    public class ELVOVEXCloudManager
    {
        SMPICloudAwareStrategy _cloudStrategy;

        /// <summary>
        /// The strategy's own delegate, so handlers added here are the ones the strategy calls.
        /// </summary>
        public SMPICloudAwareDelegate awareDelegate
        {
            get { return _cloudStrategy.GetAwareDelegate(); }
        }

        public void InitialisationWithDelegateAndResolverStrategy(SMPIConflictResolverStrategy resolverStrategy)
        {
#if UNITY_ANDROID
            _cloudStrategy = new ELVOVEXCloudAndroidStrategy();
#else
            _cloudStrategy = new ELVOVEXCloudiOSStrategy();
#endif
            _cloudStrategy.SetConflictResolverStrategy(resolverStrategy);
        }

        public void Authenticate()
        {
            _cloudStrategy.Authenticate();
        }

        public void PullFileFromCloud(string fileName)
        {
            _cloudStrategy.PullFileFromCloud(fileName);
        }
    }
}
