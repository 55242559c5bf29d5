/*
 * Declares the Batch plugin's callback delegates and enums for interstitial placements,
 * redeem-code outcomes and notification types, with the discontinued ad members marked obsolete.
 */
using System;

namespace Batch
{
	/// <summary>
	/// This has the same single string-placement signature as InterstitialReadyHandler, so one
	/// handler method fits either delegate.
	/// </summary>
	[Obsolete("Use InterstitialReadyHandler")]
	public delegate void AdAvailableForPlacementHandler(string placement);

	[Obsolete("Batch Ads has been discontinued")]
	public enum AdsError
	{
		NETWORK_ERROR,
		NO_AD_AVAILABLE,
		UNKNOWN_PLACEMENT,
		UNEXPECTED_ERROR
	}

	/// <summary>
	/// The values are distinct bits, so types combine bitwise: Sound | Alert is 1 + 8 = 9, and None
	/// (0) means no bit is set.
	/// </summary>
	public enum AndroidNotificationType
	{
		None = 0,
		Sound = 1,
		Vibrate = 2,
		Lights = 4,
		Alert = 8
	}

	public enum CodeErrorInfoType
	{
		OFFER_PAUSED,
		OFFER_ALREADY_ACQUIRED,
		ALREADY_CONSUMED,
		OFFER_CAPPED,
		OFFER_EXPIRED,
		UNKNOWN_CODE,
		MISSING_CONDITIONS,
		OFFER_UNSUPPORTED,
		OFFER_NOT_STARTED,
		USER_NOT_TARGETED,
		SERVER_ERROR
	}

	public enum FailReason
	{
		NETWORK_ERROR,
		INVALID_API_KEY,
		DEACTIVATED_API_KEY,
		INVALID_CODE,
		UNEXPECTED_ERROR,
		MISMATCH_CONDITIONS
	}

	[Obsolete("Use FailedToLoadInterstitialForPlacementHandler")]
	public delegate void FailedToLoadAdForPlacementHandler(string placement);

	public delegate void FailedToLoadInterstitialHandler(string placement);

	/// <summary>
	/// This uses the same bit scheme as the Android enum but with different numbers: Sound is 2
	/// here and 1 there. Casting an int from one enum to the other changes its meaning.
	/// </summary>
	public enum IOSNotificationType
	{
		None = 0,
		Badge = 1,
		Sound = 2,
		Alert = 4
	}

	public delegate void InterstitialReadyHandler(string placement);

	public delegate void RedeemAutomaticOfferHandler(Offer offer);

	public delegate void RedeemCodeFailedHandler(string code, FailReason reason, CodeErrorInfo infos);

	public delegate void RedeemCodeSuccessHandler(string code, Offer offer);

	public delegate void RedeemURLCodeFoundHandler(string code);
}
