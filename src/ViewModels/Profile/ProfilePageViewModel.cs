using System;
using System.Threading.Tasks;
using MimeZo.WebCall;

namespace MimeZo.ViewModels.Profile
{
    /// <summary>The player's picture: a built-in avatar or an uploaded image, kept on the server.</summary>
    public class ProfilePageViewModel
    {
        public string AvatarName { get; set; }
        public byte[] ImageArray { get; set; }

        /// <summary>Makes the built-in avatar AvatarName the player's picture.</summary>
        public async Task SavePlayerAvatar()
        {
            await WebServiceCall.GetDataFromAPI("SavePlayerAvatar", new { App.objMainUserViewModel.UserEmail, AvatarName });
        }

        /// <summary>Sends the picture in ImageArray as the player's picture.</summary>
        public async Task UploadProfileImage()
        {
            await WebServiceCall.GetDataFromAPI("UploadProfileImage", new { App.objMainUserViewModel.UserEmail, Image = Convert.ToBase64String(ImageArray) });
        }
    }
}
