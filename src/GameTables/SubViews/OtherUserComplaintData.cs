/*
 * Shows a popup in which the player writes a report about another player and sends it. On Report,
 * the text goes to the SaveComplaint web call together with the player's email and the other
 * player's id and name. The server's Message is then shown as a toast and the popup closes. Empty
 * or whitespace text stops before any call and shows a prompt instead. Any exception is written to
 * the trace log and leaves the popup open.
 */
using System;
using System.Linq;
using MimeZo.UtilityClasses;
using MimeZo.Views.ActionButton;
using MimeZo.WebCall;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace MimeZo.Views.GameTables.SubViews
{
    /// <summary>Reports another player's conduct to the server: the player writes what happened and sends it.</summary>
    public class OtherUserComplaintData : PopupPage
    {
        readonly string UserName, UserId;
        readonly Editor txtComplaint = new Editor { Placeholder = "What happened?", HeightRequest = 120, TextColor = Color.White };
        readonly SubmitImage btnSendComplaint = new SubmitImage { RegularSource = "BtnBlank", LabelText = "Report", WidthRequest = 164, HeightRequest = 40 };
        readonly Image ImgClosePopup = new Image { Source = AnimationCLS.Icon_PopupPageClose, WidthRequest = 40, HeightRequest = 40, HorizontalOptions = LayoutOptions.End };

        public OtherUserComplaintData(string userName, string userId)
        {
            UserName = userName;
            UserId = userId;
            // Tapping the background does not close the popup, so only the close icon or a
            // successful send removes it.
            CloseWhenBackgroundIsClicked = false;
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => Close();
            ImgClosePopup.GestureRecognizers.Add(tap);
            btnSendComplaint.Completed += OnSendComplaint;
            Content = new StackLayout
            {
                BackgroundColor = Color.FromHex("#232122"),
                Padding = 10,
                VerticalOptions = LayoutOptions.Center,
                Children = { ImgClosePopup, new Label { Text = "Report " + userName, TextColor = Color.White, FontSize = 18 }, txtComplaint, btnSendComplaint }
            };
        }

        async void OnSendComplaint(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(txtComplaint.Text))
                {
                    CustomToast.ShortMessage("Please write what happened.");
                    return;
                }
                // The anonymous object's property names become the request's field names;
                // UserEmail takes its name from the member it reads.
                var answer = JObject.Parse(await WebServiceCall.GetDataFromAPI("SaveComplaint", new { App.objMainUserViewModel.UserEmail, ComplaintUserId = UserId, ComplaintUserName = UserName, Complaint = txtComplaint.Text }));
                CustomToast.ShortMessage((string)answer["Message"]);
                Close();
            }
            catch (Exception ex)
            {
                ModCommon.TraceLog("Error OtherUserComplaintData-OnSendComplaint " + ex.Message);
            }
        }

        void Close()
        {
            // The stack is checked first so that a second close, such as a tap on the icon after a
            // send, finds no page to remove and does nothing.
            if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Contains(this))
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.RemovePageAsync(this);
        }
    }
}
