using UnityEngine;

/// <summary>
/// SMPMF match fruit bridge.
/// </summary>
public class ELVOVEXMatchFruitBridge : ELVOVEXLifeCycleUnityBridge<ELVOVEXMatchFruitBridge>
{
	public override SMPILifeCycleManagerDelegate InitGameLifeCycleManager ()
	{
		return new ELVOVEXMatchFruitManager ();
	}
}
