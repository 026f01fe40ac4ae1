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

        public BountyTournamentInfo(Models.BountyInfo BountyInfo)
        {
            InitializeComponent();
            BindingContext = BountyInfo;
            // One pair shows in row 2: the bounty on each player, or else the pool.
            LblBountyPlayer.IsVisible = LblBountyPlayerTxt.IsVisible = !string.IsNullOrEmpty(BountyInfo.BountyPlayer);
            LblBountyPool.IsVisible = LblBountyPoolTxt.IsVisible = !LblBountyPlayer.IsVisible;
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
