using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using UtilitiesWPF.Translations;
using VelmeLio.Analytics.GAnalytic;
using VelmeLio.Components;
using VelmeLio.Browsers;
using VelmeLio.Helpers;
using VelmeLio.Services;
using VelmeLio.Elements;
using System.Windows.Controls;
using VelmeLio.Analytics;
using AZPOffers;

namespace VelmeLio.Pages
{
    public partial class StartSoftPage : PageBase
    {
        View CurrentOffer;

        /// <summary>
        /// Shared by all instances. While null, no offer is shown and offer choices are ignored.
        /// </summary>
        public static VelmeLio.Offers.OfferSystem OfferSystem;

        public StartSoftPage()
        {
            NamePage = "Preselected";
            InitializeComponent();
            InfoButtonControl = InfoButton;
            ShadowElement = shadow;
            ThemeSwitcherControl = themeSwitcher;
        }

        /// <summary>
        /// Item details and texts are filled before awaiting the offer, so the page is complete
        /// even while the offer is loading.
        /// </summary>
        public override async void OnStart()
        {
            base.OnStart();
            InitTexts();

            imageSoft.Source = Item.Logo;
            descText.Text = Item.Marketing;
            versionText.Text = Item.Version;
            updateText.Text = Item.UpdateDate;

            GAnalytics.Happened(Events.PreselectedSoftShown(Item.Name));

            await LoadFirstOffer();
        }

        /// <summary>
        /// Every path without an offer hides the offer section, so the skip text stays hidden too.
        /// </summary>
        private async Task LoadFirstOffer()
        {
            if (OfferSystem != null)
            {
                OfferSystem.SetupLang();
                CurrentOffer = await OfferSystem.GetFirstOfferForMainScreen();
                if (CurrentOffer != null)
                {
                    GAnalytics.Happened(Events.PreOfferShown(CurrentOffer.Texts["title"]));
                    FillAdditionalGridWithOffer(CurrentOffer);
                    VisibilityOffer(true);
                }
                else
                {
                    VisibilityOffer(false);
                }
            }
            else
            {
                VisibilityOffer(false);
            }
        }

        /// <summary>
        /// skipText is the way to decline the offer, so it is shown only together with the offer.
        /// </summary>
        private void VisibilityOffer(bool isVisible)
        {
            SafeInvoke(() =>
            {
                if (isVisible)
                {
                    additinalGrid.Visibility = Visibility.Visible;
                    skipText.Visibility = Visibility.Visible;
                }
                else
                {
                    additinalGrid.Visibility = Visibility.Collapsed;
                    skipText.Visibility = Visibility.Collapsed;
                }
            });
        }

        private void FillAdditionalGridWithOffer(View offer)
        {
            // Clearing first means a repeated fill replaces the inlines instead of adding to them.
            if (offer == null) return;
            SafeInvoke(() =>
            {

                // Очищаем старые данные
                additinalNameText.Inlines.Clear();
                additinalDescText.Inlines.Clear();
                additinalDuplicNameText.Inlines.Clear();
                additinalProposalText.Inlines.Clear();
                additinalAboutText.Inlines.Clear();
                proposalSubmitted.Inlines.Clear();
                additinalTextEulaAndPrivacy.Inlines.Clear();

                additinalNameText.Inlines.Add(offer.Texts["title"]);
                // Falls back to "advantages" when "velmelioAdvantages" is null or empty.
                additinalDescText.Inlines.Add(string.IsNullOrEmpty(offer.Texts["velmelioAdvantages"]) ? offer.Texts["advantages"] : offer.Texts["velmelioAdvantages"]);
                additinalDuplicNameText.Inlines.Add(offer.Texts["name"]);
                additinalProposalText.Inlines.Add(offer.Texts["optionalOffer"]);
                // new Uri throws UriFormatException when the value is not an absolute URI.
                additinalAboutText.Inlines.Add(CreateHyperLinks(new Uri(offer.Texts["aboutURL"]), offer.Texts["more"]));
                proposalSubmitted.Inlines.Add(offer.Texts["provided"] + " ");
                proposalSubmitted.Inlines.Add(CreateHyperLinks(new Uri(offer.Texts["providerURL"]), offer.Texts["velmelioOfferProviderLink"], true));
                additinalTextEulaAndPrivacy.Inlines.Add(offer.Texts["eulaText"] + " ");
                additinalTextEulaAndPrivacy.Inlines.Add(CreateHyperLinks(new Uri(offer.Texts["eulaURL"]), offer.Texts["eulaLink"]));
                additinalTextEulaAndPrivacy.Inlines.Add(" " + offer.Texts["and"] + " ");
                additinalTextEulaAndPrivacy.Inlines.Add(CreateHyperLinks(new Uri(offer.Texts["privacyURL"]), offer.Texts["privacy"]));
            });
        }

        /// <summary>
        /// AcceptCurrent is called for both accept and decline. Clearing CurrentOffer makes any
        /// later call do nothing.
        /// </summary>
        private void HandleOfferChoice(bool accepted)
        {
            if (CurrentOffer != null && OfferSystem!=null)
            {
                var script = OfferSystem.AcceptCurrent(accepted);

                // A choice may return no script. Only a non-null script is queued.
                if(script != null)
                {
                    ScriptService.ScriptList.Add(script);
                }
                    

                if (accepted)
                {
                    Logger.Instance.LogInfo("First offer accepted on main screen");
                    GAnalytics.Happened(Events.PreOfferAccept(CurrentOffer.Texts["title"]));
                }
                else
                {
                    Logger.Instance.LogInfo("First offer declined on main screen");
                    GAnalytics.Happened(Events.PreOfferDecline(CurrentOffer.Texts["title"]));
                }
                CurrentOffer = null;
            }
        }

        private void InitTexts()
        {
            headerText.Text = string.Format(AppText.Text["FirstTitle"], Item.Name);
            skipText.Text = AppText.Text["FooterContentBorder"];
            finishButton.Content = AppText.Text["FirstMainButton"];
            versionTitle.Text = AppText.Text["VersionPreSoft"] + ":";
            dateUpdateTitle.Text = AppText.Text["UpdateDate"] + ":";
            eulaLink.Inlines.Add(UiHelper.CreateTextBoxInHyperLink(AppText.Text["AboutEula"]));
            privacyPolicyLink.Inlines.Add(UiHelper.CreateTextBoxInHyperLink(AppText.Text["AboutPrivacy"]));
        }

        /// <summary>
        /// Clicking the skip text declines the offer and still continues to installation.
        /// </summary>
        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ContinuePage(false);
        }

        private Hyperlink CreateHyperLinks(Uri uri, string text, bool isGrey = false)
        {
            var hyperlink = new Hyperlink { NavigateUri = uri };
            hyperlink.RequestNavigate += Link_RequestNavigate;
            hyperlink.Inlines.Add(UiHelper.CreateTextBoxInHyperLink(text, isGrey));
            return hyperlink;
        }

        private void privacyPolicyLink_Click(object sender, RoutedEventArgs e)
        {
            // Urls may be null, and then nothing opens.
            var url = Item.Urls?.Privacy;
            if (url == null) return;
            ProcessHelper.OpenBrowser(url);
        }

        private void eulaLink_Click(object sender, RoutedEventArgs e)
        {
            var url = Item.Urls?.Eula;
            if (url == null) return;
            ProcessHelper.OpenBrowser(url);
        }

        public override bool OnClosed()
        {
            return HandleClose();
        }

        protected override string GetCloseDescription()
        {
            return string.Format(AppText.Text["FirstWindowCloseDescription"], Item.Name);
        }


        private void ContinuePage(bool isOffer)
        {
            // The offer choice, and any script it queues, is recorded before ProgressPage is
            // created.
            HandleOfferChoice(isOffer);
            if (MW != null)
            {
                MW.Open(new ProgressPage());
            }
        }

        private void finishButton_Click(object sender, RoutedEventArgs e)
        {
            // The main button counts as accepting the offer. With no offer shown, it just
            // continues.
            ContinuePage(true);
        }
    }
}
