using System;
using Rg.Plugins.Popup.Services;
using TouchEffect.EventArgs;
using Xamarin.Forms;
using MimeZo.Views.ActionButton;

namespace MimeZo.Views.GlobalTournaments
{
    /// <summary>A bounty tournament's bounty: its type, fees, bounty per player, pool and description.</summary>
    public partial class BountyTournamentInfo
    {
        Label LblBountyInfo, LblBountyType, LblBountyTypeTxt, LblBountyFees, LblBountyFeesTxt, LblBountyPlayer, LblBountyPlayerTxt,
            LblBountyPool, LblBountyPoolTxt, LblBountyDescription, LblBountyDescriptionTxt;
        Image ImgClosePopup, ImgFooterBG;
        SubmitImage lblOK;

        public BountyTournamentInfo(object BountyInfo)
        {
            InitializeComponent();
            BindingContext = BountyInfo;
        }

        void OnBtnClosePopup(object sender, EventArgs args)
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
            }
        }

        void Handle_TouchCompleted(VisualElement sender, TouchCompletedEventArgs args)
        {
            OnBtnClosePopup(sender, args);
        }
    }
}
