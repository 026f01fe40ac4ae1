using System;
using System.Resources;
using Plugin.Multilingual;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MimeZo.LanguageHelpers
{
    /// <summary>
    /// {i18n:Translate key}: the text of the key in the player's language, English where that
    /// language has no text of its own.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public static readonly ResourceManager ResMgr = new ResourceManager("MimeZo.Resx.AppResources", typeof(TranslateExtension).Assembly);

        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
            {
                return "";
            }
            return ResMgr.GetString(Text, CrossMultilingual.Current.CurrentCultureInfo) ?? Text;
        }
    }
}
