using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using AZPOffers;
using VelmeLio.Components;
using VelmeLio.Services;

namespace VelmeLio.Offers
{
    // Партнёрские предложения с сервера офферов
    public class OfferSystem
    {
        private readonly NetworkService NetworkService;
        private readonly ApiConfig Api;
        private string Lang;
        private View Current;

        public OfferSystem(NetworkService networkService, ApiConfig api)
        {
            NetworkService = networkService;
            Api = api;
        }

        public void SetupLang() => Lang = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

        /// <summary>
        /// Keeps at most offersLimitWrapper offers, so a limit of 0 or none shows nothing. A failed
        /// request is logged and gives null.
        /// </summary>
        public async Task<View> GetFirstOfferForMainScreen()
        {
            var attributes = Api.Distr?.CustomAtr;
            try
            {
                var offers = await NetworkService.GetJsonAsync<List<View>>(
                    $"{Api.Urls.Api.Offers}?slot={Uri.EscapeDataString(attributes?.SlotNameWrapper ?? "")}&lang={Lang}");
                Current = offers?.Take(attributes?.OffersLimitWrapper ?? 0).FirstOrDefault();
            }
            catch (Exception ex)
            {
                Logger.Instance.LogError("Offers not loaded: " + ex.Message);
                Current = null;
            }
            return Current;
        }

        /// <summary>
        /// Returns the current offer's script when accepted and null when declined. Either way the
        /// offer is no longer current.
        /// </summary>
        public string AcceptCurrent(bool accepted)
        {
            var script = accepted ? Current?.Script : null;
            Current = null;
            return script;
        }
    }
}
