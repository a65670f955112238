using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using VelmeLio.Components;
using VelmeLio.Services;

namespace VelmeLio.Analytics.GAnalytic
{
    // Отправка событий в GA4 Measurement Protocol
    public static class GAnalytics
    {
        [DataContract]
        private class Payload
        {
            [DataMember(Name = "client_id")]
            public string ClientId { get; set; }

            [DataMember(Name = "events")]
            public List<Event> Events { get; set; }
        }

        /// <summary>
        /// One client id for the whole run, so every event of a launch is grouped together.
        /// </summary>
        private static readonly string ClientId = Guid.NewGuid().ToString();
        private static NetworkService NetworkService;
        private static string Url;

        /// <summary>
        /// Without the measurement id or the key no URL is set, and events stay dropped.
        /// </summary>
        public static void Init(NetworkService networkService, string collectUrl, ApiConfig.CustomAtributs attributes)
        {
            NetworkService = networkService;
            Url = string.IsNullOrEmpty(attributes?.GA_MeasurementIdWrapper) || string.IsNullOrEmpty(attributes.GA_KeyWrapper) ? null
                : $"{collectUrl}?measurement_id={Uri.EscapeDataString(attributes.GA_MeasurementIdWrapper)}&api_secret={Uri.EscapeDataString(attributes.GA_KeyWrapper)}";
        }

        /// <summary>
        /// Posts in the background and returns at once. A failed post is only logged.
        /// </summary>
        public static void Happened(Event ev)
        {
            var url = Url;
            if (url == null) return;
            var payload = new Payload { ClientId = ClientId, Events = new List<Event> { ev } };
            Task.Run(async () =>
            {
                try
                {
                    await NetworkService.PostJsonAsync(url, payload);
                }
                catch (Exception ex)
                {
                    Logger.Instance.LogError($"Analytics event {ev.Name} not sent: {ex.Message}");
                }
            });
        }
    }
}
