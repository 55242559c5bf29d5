/*
 * Builds local-currency price strings for shop packs in two asynchronous steps. Initialize runs
 * only when the Facebook SDK is initialized and logged in. It fetches a JSON list of packs with US
 * prices through the server parsing service. A non-empty list triggers a Graph API request for the
 * user's currency. The reply's inverse exchange rate converts each US price into a rounded local
 * price. GetPriceByName reads the results and returns "?" until both steps have finished.
 */
using System;
using Facebook.Unity;
using Newtonsoft.Json;
using UnityEngine;

public class ELVOVEXFacebookExchangeCurrency : MonoBehaviour {

    /// <summary>
    /// Matches packPrices index for index and is rebuilt as a whole by SetPrice.
    /// </summary>
    public string[] priceTexts;
    private ELVOVEXResponePackPrice[] packPrices;
    private ELVOVEXServerParsingService serverParsingService;
    private float[] prices = null;

    [Serializable]
    private class ResponeCurrency
    {
        public string id { get; set; }
        public ResponeCurrencyData currency;
        public ResponeCurrency()
        {
            this.currency = new ResponeCurrencyData();
        }
    }

    [Serializable]
    private class ResponeCurrencyData
    {
        public int currency_offset { get; set; }
        public float usd_exchange { get; set; }
        public float usd_exchange_inverse { get; set; }
        public string user_currency { get; set; }

        public ResponeCurrencyData()
        {
        }
    }

    [Serializable]
    public class ELVOVEXResponePackPrice
    {
        public string name { get; set; }
        public float price_us { get; set; }
        public string type { get; set; }
        public ELVOVEXResponePackPrice()
        {
        }
    }

    public void Initialize()
    {
        if (FB.IsInitialized && FB.IsLoggedIn)
        {
            serverParsingService = ELVOVEXGameSystem.Instance.serverParsingService;
            serverParsingService.GET("https://shop.example/payments/price_list.php", OnCompletePriceParsing);
        }
    }

    private void OnCompletePriceParsing(string result)
    {
        // An empty reply is ignored. Malformed JSON is caught and logged, and the earlier
        // packPrices and priceTexts stay as they were.
        if (result != string.Empty)
        {
            try
            {
                packPrices = JsonConvert.DeserializeObject<ELVOVEXResponePackPrice[]>(result); 
                if (packPrices != null && packPrices.Length > 0)
                {
                    PerformUserOfferCurrency();
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
        }
    }

    private void PerformUserOfferCurrency()
    {
        FB.API("me?fields=currency&amp", HttpMethod.GET , OnPerformComplete, null);
    }

    private void OnPerformComplete(IGraphResult result)
    {
        // Deserialization errors are only logged, so prices stay unset and GetPriceByName keeps
        // returning "?".
        if (result.RawResult != string.Empty)
        {
            try
            {
                ResponeCurrency response = JsonConvert.DeserializeObject<ResponeCurrency>(result.RawResult);
                if (response != null)
                {
                    SetPrice(response.currency);
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.ToString());
            }
        }
    }

    private void SetPrice(ResponeCurrencyData currencyData)
    {
        if (currencyData == null)
        {
            return;
        }
        // The array is replaced rather than filled in place, so its length always equals the
        // current packPrices length.
        priceTexts = new string[packPrices.Length];
        for (int i = 0; i < packPrices.Length; i++)
        {
            // For example, price_us 1.99 times usd_exchange_inverse 0.9 gives 1.791, which rounds
            // to 1.79. The currency code is then appended with no space, and the number uses the
            // current culture's decimal format.
            float price = (float)Math.Round((packPrices[i].price_us * currencyData.usd_exchange_inverse), 2);
            priceTexts[i] = price + currencyData.user_currency;
        }
    }

    public string GetPriceByName(string packName)
    {
        // A length mismatch means packPrices was replaced after the last SetPrice, so the indexes
        // no longer line up.
        if (packPrices == null || priceTexts == null || priceTexts.Length != packPrices.Length)
        {
            return "?";
        }
        // The first pack with a matching name wins. An unknown name returns "?".
        for (int i = 0; i < packPrices.Length; i++)
        {
            if (packPrices[i].name == packName)
            {
                return priceTexts[i];
            }
        }

        return "?";
    }

}
