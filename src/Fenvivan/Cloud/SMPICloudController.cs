namespace Fenvivan.Cloud
{
    /// <summary>
    /// The cloud controller that ELVOVEXGameData can hold.
    /// </summary>
    public interface SMPICloudController
    {
    }
}
