/*
 * Records which save-data version the game is upgrading from by mapping a numeric version to a
 * STATEVERSION value. Only 100, 200, 210 and 300 are recognized; any other number leaves the
 * previous state unchanged, which starts as NONE.
 */
using UnityEngine;
public class ELVOVEXVersionController
{
    public STATEVERSION _stateVersion;
    public ELVOVEXVersionController()
    {
        _stateVersion = STATEVERSION.NONE;
    }
    
    public void SetGameStateVersion(int old_version)
    {
        if (old_version==100)
        {
            _stateVersion = STATEVERSION.VERSION_100;
        }
        else if (old_version == 200)
        {
            _stateVersion = STATEVERSION.VERSION_200;
        }
        else if (old_version == 210)
        {
            _stateVersion = STATEVERSION.VERSION_210;
        }
        else if (old_version == 300)
        {
            _stateVersion = STATEVERSION.VERSION_300;
        }
    }
}
