// Stand-in for the Batch SDK's offers (Batch: BatchPlugin, Config, UnlockModule, Offer, Resource, CodeErrorInfo): automatic offers.
// The setting BATCH_STANDIN_OFFERS names a JSON file holding what the Batch account would push; without it there are no offers:
// {"automatic":[{"reference":"WELCOME","resources":{"GEMS":10},"parameters":{"title":"Hi"}}]}
// Each offer is given once: redeemed references are kept in batch_standin_redeemed.txt in the persistent data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Batch
{
	public class Config
	{
		public string AndroidAPIKey;
	}

	public class Resource
	{
		public string Reference;
		public int Quantity;
	}

	public class Offer
	{
		public List<Resource> Resources = new List<Resource>();
		public Dictionary<string, string> OfferAdditionalParameters = new Dictionary<string, string>();
	}

	/// <summary>Details of a refused code (codes are never redeemed here: the type is what src/Batch/BatchTypes.cs names).</summary>
	public class CodeErrorInfo
	{
	}

	/// <summary>The offers part of the SDK. Its delegate types live in src (BatchTypes.cs), so the handler is a plain Action.</summary>
	public class UnlockModule
	{
		public Action<Offer> RedeemAutomaticOffer;
	}

	public class BatchPlugin : MonoBehaviour
	{
		[NonSerialized]
		private UnlockModule _unlock;

		public UnlockModule Unlock
		{
			get { return _unlock ?? (_unlock = new UnlockModule()); }
		}

		public void StartPlugin(Config config)
		{
			if (config == null || string.IsNullOrEmpty(config.AndroidAPIKey))
			{
				Debug.Log("[Batch] not started: no Android API key");
				return;
			}
			Debug.Log("[Batch] started");
			PlayerLoop.Later(() =>
			{
				JObject offers = StandInSettings.JsonFile("BATCH_STANDIN_OFFERS");
				JArray automatic = offers == null ? null : offers["automatic"] as JArray;
				if (automatic == null) return;
				foreach (JObject offer in automatic.OfType<JObject>().Where(TakeOnce).ToList()) Unlock.RedeemAutomaticOffer?.Invoke(ToOffer(offer));
			});
		}

		/// <summary>True the first time an offer's reference is redeemed on this device.</summary>
		private static bool TakeOnce(JObject offer)
		{
			string file = Path.Combine(Application.persistentDataPath, "batch_standin_redeemed.txt");
			string reference = (string)offer["reference"];
			if (File.Exists(file) && File.ReadAllLines(file).Contains(reference)) return false;
			File.AppendAllLines(file, new[] { reference });
			return true;
		}

		private static Offer ToOffer(JObject o)
		{
			Offer offer = new Offer();
			foreach (JProperty p in Props(o["resources"])) offer.Resources.Add(new Resource { Reference = p.Name, Quantity = (int)p.Value });
			foreach (JProperty p in Props(o["parameters"])) offer.OfferAdditionalParameters[p.Name] = (string)p.Value;
			return offer;
		}

		private static IEnumerable<JProperty> Props(JToken token)
		{
			return token is JObject obj ? obj.Properties() : Enumerable.Empty<JProperty>();
		}
	}
}
