// Part of the Xamarin.Forms Android platform stand-in: the phone's screen in the terminal. It shows
// the page on top and numbers what a finger can use; a typed number taps it ("N text" types into an
// editor or sets a slider), a tab's name switches tabs, "back" is the back button, "quit" ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// Prints the app as text after each Looper message: Refresh first enables every page and sends
    /// Appearing and Disappearing until the shown pages stop changing, then prints the render only
    /// when it differs from the last. Each render rebuilds the numbered targets, so typed numbers
    /// match the latest render. Alerts and action sheets come through MessagingCenter, add their
    /// lines below the page and wait for the next typed line, which the Looper hands them before
    /// OnLine. Views made from item templates are kept per list and item. Xamarin.Forms on Android
    /// shows native views instead.
    /// </summary>
    public class PhoneScreen
    {
        static readonly PropertyInfo isPlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled");

        readonly Application application;
        readonly Looper looper;
        readonly List<Action<string>> targets = new List<Action<string>>();
        readonly List<string> dialog = new List<string>();
        readonly Dictionary<ItemsView, Dictionary<object, View>> itemViews = new Dictionary<ItemsView, Dictionary<object, View>>();
        readonly HashSet<CarouselView> carousels = new HashSet<CarouselView>();
        List<Page> shown = new List<Page>();

        public PhoneScreen(Application application, Looper looper)
        {
            this.application = application;
            this.looper = looper;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, "Xamarin.SendAlert", (page, alert) => ShowAlert(alert));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, "Xamarin.ShowActionSheet", (page, sheet) => ShowActionSheet(sheet));
            looper.LineTyped += OnLine;
            looper.MessageHandled += Refresh;
        }

        /// <summary>
        /// What the screen shows now.
        /// </summary>
        public string Text { get; private set; } = string.Empty;

        public void Refresh()
        {
            for (var changed = true; changed;)
            {
                EnablePlatform(application.MainPage);
                changed = UpdateShownPages();
            }
            var text = Render();
            if (text != Text)
            {
                Text = text;
                Console.WriteLine(text);
            }
        }

        void EnablePlatform(Page page)
        {
            if (page == null)
                return;
            if (!page.IsPlatformEnabled)
                isPlatformEnabled.SetValue(page, true);
            foreach (var child in page.LogicalChildren.OfType<Page>())
                EnablePlatform(child);
            if (page == application.MainPage)
                foreach (var modal in page.Navigation.ModalStack)
                    EnablePlatform(modal);
        }

        List<Page> ShownPages()
        {
            var pages = new List<Page>();
            var top = application.MainPage?.Navigation.ModalStack.LastOrDefault() ?? application.MainPage;
            for (var page = top; page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
                pages.Add(page);
            return pages;
        }

        /// <summary>
        /// Pages that left the screen get Disappearing, pages that came get Appearing.
        /// </summary>
        bool UpdateShownPages()
        {
            var now = ShownPages();
            if (now.SequenceEqual(shown))
                return false;
            var gone = shown.Except(now).Reverse().ToList();
            var came = now.Except(shown).ToList();
            shown = now;
            foreach (var page in gone)
                page.SendDisappearing();
            foreach (var page in came)
                page.SendAppearing();
            return true;
        }

        async void ShowAlert(AlertArguments alert)
        {
            var buttons = alert.Accept == null ? $"[1] {alert.Cancel}" : $"[1] {alert.Accept}  [2] {alert.Cancel}";
            var lines = new[] { $"-- Alert: {alert.Title}", alert.Message, buttons };
            dialog.AddRange(lines);
            Refresh();
            var answer = (await looper.ReadLineAsync())?.Trim();
            RemoveDialog(lines);
            // Only 1 or the accept text accepts; anything else cancels, and an alert without an
            // accept button always gives false, where on Android the person taps a dialog button.
            alert.SetResult(alert.Accept != null && (answer == "1" || answer == alert.Accept));
        }

        async void ShowActionSheet(ActionSheetArguments sheet)
        {
            var buttons = sheet.Buttons.ToList();
            var lines = new List<string> { $"-- {sheet.Title}" };
            lines.AddRange(buttons.Select((button, i) => $"[{i + 1}] {button}"));
            lines.Add($"[{buttons.Count + 1}] {sheet.Cancel}");
            dialog.AddRange(lines);
            Refresh();
            var answer = (await looper.ReadLineAsync())?.Trim();
            RemoveDialog(lines);
            // A non-number or a number outside the buttons returns the cancel text, as tapping
            // Cancel does in Android's action sheet.
            sheet.SetResult(int.TryParse(answer, out var n) && n >= 1 && n <= buttons.Count ? buttons[n - 1] : sheet.Cancel);
        }

        void RemoveDialog(IEnumerable<string> lines)
        {
            dialog.RemoveRange(dialog.Count - lines.Count(), lines.Count());
        }

        void OnLine(string line)
        {
            line = line.Trim();
            var tabs = shown.OfType<TabbedPage>().FirstOrDefault();
            var tab = tabs?.Children.FirstOrDefault(child => string.Equals(child.Title, line, StringComparison.OrdinalIgnoreCase));
            var space = line.IndexOf(' ');
            var number = space < 0 ? line : line.Substring(0, space);
            if (line == "quit")
                looper.Quit();
            else if (line == "back")
                Back();
            else if (tab != null)
                tabs.CurrentPage = tab;
            else if (int.TryParse(number, out var n) && n >= 1 && n <= targets.Count)
                targets[n - 1](space < 0 ? null : line.Substring(space + 1));
            else if (line.Length > 0)
                Console.WriteLine("Type a number from the screen, a tab's name, back or quit.");
        }

        void Back()
        {
            var modal = application.MainPage.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                    application.MainPage.Navigation.PopModalAsync();
                return;
            }
            application.MainPage.SendBackButtonPressed();
        }

        string Render()
        {
            targets.Clear();
            var text = new StringBuilder();
            text.AppendLine("================================");
            var tabs = shown.OfType<TabbedPage>().FirstOrDefault();
            if (tabs != null)
                text.AppendLine("Tabs: " + string.Join("  ", tabs.Children.Select(child => child == tabs.CurrentPage ? $"<{child.Title}>" : child.Title)));
            var page = shown.LastOrDefault();
            if (page != null)
            {
                var titleView = NavigationPage.GetTitleView(page);
                if (titleView != null)
                    RenderView(titleView, text);
                else if (!string.IsNullOrEmpty(page.Title))
                    text.AppendLine($"== {page.Title} ==");
                foreach (var item in page.ToolbarItems)
                    text.AppendLine($"[{Add(_ => ((IMenuItemController)item).Activate())}] {item.Text}");
                text.AppendLine("--------------------------------");
                RenderView((page as ContentPage)?.Content, text);
            }
            foreach (var line in dialog)
                text.AppendLine(line);
            return text.ToString().TrimEnd();
        }

        int Add(Action<string> target)
        {
            targets.Add(target);
            return targets.Count;
        }

        static bool IsShown(View view)
        {
            return view != null && view.IsVisible && view.Opacity > 0;
        }

        void RenderView(View view, StringBuilder text)
        {
            if (!IsShown(view))
                return;
            var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
            var border = view is Frame frame && frame.BorderColor != Color.Default ? "▌ " : string.Empty;
            // A tapped view becomes one numbered line of all its texts, so controls inside it get
            // no numbers of their own, unlike on Android, where each stays touchable.
            if (tap != null && view.IsEnabled)
            {
                text.AppendLine($"[{Add(_ => tap.SendTapped(view))}] {border}{string.Join(" | ", Texts(view))}");
                return;
            }
            switch (view)
            {
                case Button button:
                    text.AppendLine(button.IsEnabled ? $"[{Add(_ => button.SendClicked())}] {Icons(button.Text)}" : $"(disabled) {Icons(button.Text)}");
                    break;
                case ImageButton button:
                    text.AppendLine($"[{Add(_ => button.SendClicked())}] image: {Source(button.Source)}");
                    break;
                case Editor editor:
                    text.AppendLine($"[{Add(typed => editor.Text = typed)}] editor: {(string.IsNullOrEmpty(editor.Text) ? "(" + editor.Placeholder + ")" : editor.Text)}");
                    break;
                case Slider slider:
                    text.AppendLine($"[{Add(typed => slider.Value = double.Parse(typed, CultureInfo.InvariantCulture))}] slider: {slider.Value:0} of {slider.Minimum:0}-{slider.Maximum:0}");
                    break;
                case CarouselView carousel:
                    if (carousels.Add(carousel))
                        carousel.ScrollToRequested += (sender, e) => carousel.Position = e.Index;
                    var slide = carousel.ItemsSource?.Cast<object>().ElementAtOrDefault(carousel.Position);
                    if (slide != null)
                        RenderView(ItemView(carousel, slide), text);
                    break;
                case ItemsView list:
                    foreach (var item in list.ItemsSource?.Cast<object>().ToList() ?? new List<object>())
                        RenderView(ItemView(list, item), text);
                    break;
                case Frame bordered when border.Length > 0:
                    var inner = new StringBuilder();
                    RenderView(bordered.Content, inner);
                    foreach (var line in inner.ToString().Split(System.Environment.NewLine, StringSplitOptions.RemoveEmptyEntries))
                        text.AppendLine("▌ " + line);
                    break;
                case ILayoutController layout when !(view is IndicatorView):
                    foreach (var child in layout.Children.OfType<View>())
                        RenderView(child, text);
                    break;
                default:
                    foreach (var line in Texts(view))
                        text.AppendLine(line);
                    break;
            }
        }

        /// <summary>
        /// The texts a view shows, for a line of its own.
        /// </summary>
        IEnumerable<string> Texts(View view)
        {
            if (!IsShown(view))
                yield break;
            string shows = null;
            switch (view)
            {
                case Label label:
                    shows = label.FormattedText?.ToString() ?? label.Text;
                    break;
                case Button button:
                    shows = button.Text;
                    break;
                case Image image:
                    shows = Source(image.Source) is string source ? "image: " + source : null;
                    break;
                case ImageButton button:
                    shows = "image: " + Source(button.Source);
                    break;
                case ActivityIndicator indicator:
                    shows = indicator.IsRunning ? "(working...)" : null;
                    break;
                case IndicatorView indicator:
                    shows = string.Concat(Enumerable.Range(0, indicator.Count).Select(i => i == indicator.Position ? "●" : "○"));
                    break;
            }
            // Icon fonts draw their private-use characters as pictures, which a terminal cannot.
            shows = new string(shows?.Where(c => c < '\uE000' || c > '\uF8FF').ToArray());
            if (!string.IsNullOrWhiteSpace(shows))
                yield return shows.Trim();
            if (view is ILayoutController layout && !(view is IndicatorView))
                foreach (var child in layout.Children.OfType<View>())
                    foreach (var text in Texts(child))
                        yield return text;
        }

        /// <summary>
        /// An icon font's character, which a terminal cannot draw, shows as its code.
        /// </summary>
        static string Icons(string text)
        {
            return string.Concat(text.Select(c => c >= '\uE000' && c <= '\uF8FF' ? $"icon {(int)c:X4}" : c.ToString()));
        }

        static string Source(ImageSource source)
        {
            switch (source)
            {
                case UriImageSource uri:
                    return uri.Uri?.ToString();
                case FileImageSource file:
                    return file.File;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The view made from the list's item template for one item, kept while the item is shown.
        /// </summary>
        View ItemView(ItemsView list, object item)
        {
            if (!itemViews.TryGetValue(list, out var views))
                itemViews[list] = views = new Dictionary<object, View>();
            if (!views.TryGetValue(item, out var view))
            {
                var template = list.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : list.ItemTemplate;
                view = template?.CreateContent() as View ?? new Label { Text = item.ToString() };
                view.BindingContext = item;
                view.Parent = list;
                views[item] = view;
            }
            return view;
        }
    }
}
