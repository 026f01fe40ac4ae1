// Stand-in for the Rg.Plugins.Popup package, which no registry here serves: only the members this app calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    /// <summary>
    /// The stack of open popups, bottom first: <c>PopupStack[PopupStack.Count - 1]</c> is the one on
    /// top. A pushed page gets the application as its parent, so the application's resources resolve
    /// in it, and appears; a popped page disappears and loses its parent.
    /// </summary>
    public sealed class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        readonly List<PopupPage> stack = new List<PopupPage>();

        PopupNavigation() { }

        public IReadOnlyList<PopupPage> PopupStack => stack.AsReadOnly();

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                return Task.FromException(new ArgumentNullException(nameof(page)));
            if (stack.Contains(page))
                return Task.FromException(new InvalidOperationException("The page is already on the popup stack."));

            page.Parent = Application.Current;
            // A popup shows over the app's page: its navigation is that page's.
            if (page.Navigation is Xamarin.Forms.Internals.NavigationProxy proxy && Application.Current?.MainPage != null)
                proxy.Inner = Application.Current.MainPage.Navigation;
            stack.Add(page);
            ((IPageController)page).SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            if (stack.Count == 0)
                return Task.FromException(new InvalidOperationException("The popup stack is empty."));
            Remove(stack[stack.Count - 1]);
            return Task.CompletedTask;
        }

        public Task PopAllAsync(bool animate = true)
        {
            while (stack.Count > 0)
                Remove(stack[stack.Count - 1]);
            return Task.CompletedTask;
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                return Task.FromException(new ArgumentNullException(nameof(page)));
            if (!stack.Contains(page))
                return Task.FromException(new InvalidOperationException("The page is not on the popup stack."));
            Remove(page);
            return Task.CompletedTask;
        }

        void Remove(PopupPage page)
        {
            stack.Remove(page);
            ((IPageController)page).SendDisappearing();
            var proxy = page.Navigation as Xamarin.Forms.Internals.NavigationProxy;
            var navigation = proxy?.Inner;
            page.Parent = null;
            // A closing popup's code may still open a page: over the app's page, as while it showed.
            if (proxy != null) proxy.Inner = navigation;
        }
    }
}
