/*
 * Decides when a rate-us prompt may be shown, using satisfaction points, the last display time and
 * a never-show flag kept in RateUsStateModel, plus a threshold and cooldown read from config at
 * Init. Small and large satisfaction events add points and report whether the prompt is due
 * without spending them. ShouldShowRateUs, by contrast, spends them by zeroing the count when it
 * returns true. Both events first zero the points when the app version is newer than the stored
 * one.
 */
namespace TabTale
{
    using System;
    using UnityEngine;
    using System.Runtime.InteropServices;
    using strange.extensions.mediation.impl;
    using TabTale.Plugins.Ads;
    using TabTale;
    using UnityEngine.UI;

    public class RateUsService : IRateUsService
    {
        private int satisfactionPointsThreshold;
        private int coolDown;

        [Inject]
        public RateUsStateModel rateUsStateModel { get; set; }

        [Inject]
        public IAppInfo appInfoService { get; set; }

        [Inject]
        public GeneralParameterConfigModel generalParametersConfigModel { get; set; }

        [DllImport ("__Internal")]
        private static extern void _DisplayRateUsModal(string applicationId);

        private bool serviceActive = true;

        public RateUsService(){

        }

        [PostConstruct]
        public void Init()
        {
            // Both default to 0; a zero threshold lets the points check always pass, and a zero
            // cooldown disables the wait.
            this.satisfactionPointsThreshold = generalParametersConfigModel.GetInt("RateUsSatisfactionPointsThreshold", 0);
            this.coolDown = generalParametersConfigModel.GetInt("RateUsCoolDown", 0);
        }

        public bool SmallSatisfactionPointReached()
        {
            this.CheckLastAppVersionUpdatedByService();

            AddSatisfactionPoint(1);
            return this.ShouldShow(reset : false);
        }

        public bool LargeSatisfactionPointReached()
        {
            this.CheckLastAppVersionUpdatedByService();

            // Adding the whole threshold lets one large event meet it from any non-negative count.
            AddSatisfactionPoint(this.satisfactionPointsThreshold);
            return this.ShouldShow(reset : false);
        }

        private void CheckLastAppVersionUpdatedByService()
        {
            string appVersion = this.appInfoService.BundleVersion;
            // Versions are compared with their dots removed: "1.2.3" becomes 123, and against a
            // stored "1.2.2" (122) the new version is saved and the points are reset.
            int intAppVersion = int.Parse(appVersion.Replace(".", ""));

            int lastVersionUpdatedByService;
            bool parsed = int.TryParse(rateUsStateModel.LastUpdateVersion.Replace(".", ""), out lastVersionUpdatedByService);
            // On a failed parse lastVersionUpdatedByService is 0, so any positive current version
            // triggers the reset.
            if (!parsed)
            {
                Debug.LogWarning("[RateUsService] Warning - Could not parse last version updated by rate us service");
            }

            if (intAppVersion > lastVersionUpdatedByService)
            {
                this.rateUsStateModel.LastUpdateVersion = appVersion;
                this.rateUsStateModel.SatisfactionPoints = 0;
            }
        }

        public bool NeverShow
        {
            get
            {
                return this.rateUsStateModel.NeverShow;
            }
        }

        public bool ShouldShowRateUs()
        {
            return ShouldShow();
        }

        public void SetActive(bool active)
        {
            serviceActive = active;
        }

        public void DialogResultEvent(RateUsDialogResult result, bool neverShow)
        {
            switch (result)
            {
                case RateUsDialogResult.Accepted:
                    Debug.Log("[RateUsService] OPENING STORE FOR RATING!!");
                    Application.OpenURL("market://details?id=" + this.appInfoService.ApplicationId);
                    break;
                case RateUsDialogResult.Rejected:
                    break;
            }

            // The never-show choice is saved whatever the result.
            if (neverShow)
            {
                rateUsStateModel.NeverShow = true;
            }
        }

        private bool ShouldShow(bool reset = true)
        {
            // SetActive(false) or a saved never-show blocks the prompt before any other check.
            if (!serviceActive || rateUsStateModel.NeverShow)
            {
                return false;
            }

            DateTime timeLastDisplayed = rateUsStateModel.LastDisplayed;

            // Cooldown is in minutes: with a cooldown of 60 and a display 30 minutes ago, this
            // returns false.
            if (DateTime.Now.Subtract(timeLastDisplayed).TotalMinutes < this.coolDown)
            {
                return false;
            }

            if (this.rateUsStateModel.SatisfactionPoints < this.satisfactionPointsThreshold)
            {
                return false;
            }

            if (reset)
            {
                this.rateUsStateModel.SatisfactionPoints = 0;
            }

            return true;
        }

        private void AddSatisfactionPoint(int points)
        {
            this.rateUsStateModel.SatisfactionPoints += points;
        }
    }
}
