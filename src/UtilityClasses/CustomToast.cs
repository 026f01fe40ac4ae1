using System;

namespace MimeZo.UtilityClasses
{
    /// <summary>
    /// A short notice over the current screen, written to the platform's console.
    /// </summary>
    public static class CustomToast
    {
        public static void ShortMessage(string message) => Console.WriteLine("toast: " + message);

        public static void LongMessage(string message) => Console.WriteLine("toast: " + message);
    }
}
