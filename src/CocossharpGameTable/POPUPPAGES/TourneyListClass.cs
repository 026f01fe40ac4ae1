/*
 * Plain data holder pairing a header string with a value string; neither is validated.
 */
namespace MimeZo.Views.CocossharpGameTable.POPUPPAGES
{
    public class TourneyListClass
    {
        public string HeaderName
        {
            get;
            set;
        }
        public string Value
        {
            get;
            set;
        }
    }
}
