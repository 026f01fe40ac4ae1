using MimeZo.UtilityClasses;

namespace MimeZo.ServiceCLS
{
    /// <summary>The account API's addresses, and the encryption of what is sent to it.</summary>
    public class ApiInterface
    {
        public string updatePasswordUrl => ModCommon.BaseURL + "/api/UpdatePassword";
        public string updateUserDeatilUrl => ModCommon.BaseURL + "/api/GetUserDetails";

        public string Encrypt(string text) => new Encryption().Encrypt(text ?? "");
    }
}
