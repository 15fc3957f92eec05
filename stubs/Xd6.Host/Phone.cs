// Stand-in for the phone: it starts the real App as the platform would, marks its elements
// platform-enabled as a renderer would, lays the shown page out at the phone's size, raises
// appearing and disappearing, shows the page as text and takes taps as commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using MarcTron.Plugin.Controls;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xd6.Dice;

namespace Xd6.Host
{
    public class Phone
    {
        public const double PixelWidth = 1080, PixelHeight = 1920, Density = 2.75;
        private static readonly PropertyInfo platformEnabled =
            typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        private static Phone current;

        private readonly Queue<AlertArguments> alerts = new Queue<AlertArguments>();
        private readonly List<(object Target, object Item)> numbered = new List<(object, object)>();

        public App App { get; }
        public Page ShownPage { get; private set; }

        static Phone()
        {
            Device.PlatformServices = new HostPlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.Info = new HostDeviceInfo();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new HostSystemResources());
            DeviceDisplay.MainDisplayInfo = new DisplayInfo(PixelWidth, PixelHeight, Density, DisplayOrientation.Portrait);
            // Where the platform would show a dialog, the alert is only queued here, and its task
            // finishes when a yes or no command dequeues it.
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Phone), Page.AlertSignalName, (page, args) => current.alerts.Enqueue(args));
        }

        /// <summary>
        /// Each phone starts the app with an empty property store, as a fresh install does.
        /// </summary>
        public Phone()
        {
            current = this;
            DependencyService.RegisterSingleton<IDeserializer>(new MemoryDeserializer());
            App = new App();
            App.DescendantAdded += (s, e) => Enable(e.Element);
            Refresh();
        }

        public bool AlertShown => alerts.Count > 0;

        /// <summary>
        /// Runs one command and returns what it says, then the screen.
        /// </summary>
        public string Execute(string line)
        {
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string said = words.Length == 0 ? "say a command" : Run(words);
            Refresh();
            return (said == null ? "" : said + Environment.NewLine) + Screen();
        }

        private string Run(string[] words)
        {
            var command = words[0].ToLowerInvariant();
            if (command == "yes" || command == "no")
            {
                if (!AlertShown) return "no alert is shown";
                var alert = alerts.Dequeue();
                alert.SetResult(command == "yes" && alert.Accept != null);
                return null;
            }
            if (AlertShown) return "answer the alert with yes or no";
            if (command == "back") return Back();
            if (words.Length < 2 || !int.TryParse(words[1], out var n) || n < 1 || n > numbered.Count)
                return "use tap N, type N TEXT, set N VALUE, back, yes, no or quit, with N from the screen";
            var (target, item) = numbered[n - 1];
            switch (command)
            {
                case "tap": return Tap(target, item);
                case "type" when target is Entry entry:
                    entry.Text = words.Length > 2 ? words[2] : "";
                    ((IEntryController)entry).SendCompleted();
                    return null;
                case "set" when words.Length > 2: return Set(target, words[2]);
                default: return $"{command} does not work on {n}";
            }
        }

        private string Back()
        {
            var navigation = App.MainPage.Navigation;
            if (navigation.ModalStack.Count > 0)
                navigation.PopModalAsync();
            else if (!App.MainPage.SendBackButtonPressed())
                return "nothing to go back to";
            return null;
        }

        private static string Tap(object target, object item)
        {
            switch (target)
            {
                case VisualElement element when !Usable(element):
                    return "it is disabled";
                case Button button:
                    ((IButtonController)button).SendClicked();
                    return null;
                case ImageButton imageButton:
                    ((IButtonController)imageButton).SendClicked();
                    return null;
                case ToolbarItem toolbarItem:
                    ((IMenuItemController)toolbarItem).Activate();
                    return null;
                case DiceView diceView:
                    ((SKCanvasView)diceView.Content).OnTouch(new SKTouchEventArgs(true));
                    return null;
                case ListView listView:
                    listView.SelectedItem = item;
                    return null;
                case CollectionView collectionView when collectionView.SelectionMode != SelectionMode.None:
                    collectionView.SelectedItem = item;
                    return null;
                default:
                    return "nothing happens";
            }
        }

        private static string Set(object target, string value)
        {
            var culture = CultureInfo.InvariantCulture;
            switch (target)
            {
                case Switch toggle when bool.TryParse(value, out var on) || (on = value == "on") || value == "off":
                    toggle.IsToggled = on;
                    return null;
                case Slider slider when double.TryParse(value, NumberStyles.Float, culture, out var number):
                    slider.Value = number;
                    return null;
                case Stepper stepper when double.TryParse(value, NumberStyles.Float, culture, out var number):
                    stepper.Value = number;
                    return null;
                case Picker picker when int.TryParse(value, out var index) && index >= -1 && index < picker.Items.Count:
                    picker.SelectedIndex = index;
                    return null;
                default:
                    return $"{value} can not be set there";
            }
        }

        /// <summary>
        /// Follows the shown page, as the platform does when pages are shown and left or the app
        /// replaces its MainPage, and lays it out at the phone's size.
        /// </summary>
        private void Refresh()
        {
            var modal = App.MainPage.Navigation.ModalStack.LastOrDefault();
            var page = modal ?? App.MainPage;
            while (page is IPageContainer<Page> container && container.CurrentPage != null)
                page = container.CurrentPage;
            Enable(App.MainPage);
            Enable(page);
            // The page gets the whole screen in units, 1080 / 2.75 by 1920 / 2.75, about 392.7 by
            // 698.2; unlike on a device, no status or navigation bar takes any of it.
            var bounds = new Rectangle(0, 0, PixelWidth / Density, PixelHeight / Density);
            App.MainPage.Layout(bounds);
            modal?.Layout(bounds);
            if (page != ShownPage)
            {
                ShownPage?.SendDisappearing();
                ShownPage = page;
                page.SendAppearing();
            }
            page.ForceLayout();
        }

        /// <summary>
        /// A view takes taps while it is enabled and neither it nor a layout around it that
        /// cascades the setting is input transparent.
        /// </summary>
        private static bool Usable(VisualElement element)
        {
            if (!element.IsEnabled || element.InputTransparent)
                return false;
            for (var parent = element.Parent as Layout; parent != null; parent = parent.Parent as Layout)
            {
                if (parent.InputTransparent && parent.CascadeInputTransparent)
                    return false;
            }
            return true;
        }

        private static void Enable(Element element)
        {
            if (element is VisualElement visual && !visual.IsPlatformEnabled)
                platformEnabled.SetValue(visual, true);
            foreach (var child in ((IElementController)element).LogicalChildren)
                Enable(child);
        }

        /// <summary>
        /// The shown page as text: an alert if one is shown, else the page's class and title, its
        /// toolbar items and each visible element in tree order, numbered where it can be used.
        /// </summary>
        public string Screen()
        {
            if (AlertShown)
            {
                var alert = alerts.Peek();
                var choices = alert.Accept == null ? $"yes or no: {alert.Cancel}" : $"yes: {alert.Accept}, no: {alert.Cancel}";
                return $"ALERT {alert.Title}{Environment.NewLine}{alert.Message}{Environment.NewLine}({choices})";
            }
            numbered.Clear();
            var text = new StringBuilder($"== {ShownPage.GetType().Name}: {ShownPage.Title}{Environment.NewLine}");
            foreach (var item in ShownPage.ToolbarItems)
                text.AppendLine($"{Number(item, null)} toolbar {item.Text}");
            Show(ShownPage, text, "");
            return text.ToString();
        }

        private string Number(object target, object item)
        {
            numbered.Add((target, item));
            return $"[{numbered.Count}]";
        }

        private void Show(Element element, StringBuilder text, string indent)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            string enabled = element is VisualElement v && !Usable(v) ? " (disabled)" : "";
            switch (element)
            {
                case Label label:
                    if (!string.IsNullOrWhiteSpace(label.Text)) text.AppendLine($"{indent}{label.Text}");
                    return;
                case Button button:
                    text.AppendLine($"{indent}{Number(button, null)} button {button.Text}{enabled}");
                    return;
                case ImageButton imageButton:
                    text.AppendLine($"{indent}{Number(imageButton, null)} image button {imageButton.AutomationId}{enabled}");
                    return;
                case Entry entry:
                    text.AppendLine($"{indent}{Number(entry, null)} entry \"{entry.Text}\"");
                    return;
                case Switch toggle:
                    text.AppendLine($"{indent}{Number(toggle, null)} switch {(toggle.IsToggled ? "on" : "off")}{enabled}");
                    return;
                case Slider slider:
                    text.AppendLine($"{indent}{Number(slider, null)} slider {slider.Value} ({slider.Minimum} to {slider.Maximum})");
                    return;
                case Stepper stepper:
                    text.AppendLine($"{indent}{Number(stepper, null)} stepper {stepper.Value} ({stepper.Minimum} to {stepper.Maximum})");
                    return;
                case Picker picker:
                    var items = string.Join(", ", picker.Items.Select((x, i) => $"{i}: {x}"));
                    text.AppendLine($"{indent}{Number(picker, null)} picker {picker.Title} = {picker.SelectedIndex} [{items}]");
                    return;
                case DiceView dice:
                    text.AppendLine($"{indent}{Number(dice, null)} dice {dice.ViewType}{(dice.Selected ? " selected" : "")}");
                    return;
                case MTAdView _:
                    text.AppendLine($"{indent}ad banner");
                    return;
                case ListView list:
                    ShowRows(list, list.ItemsSource, list.ItemTemplate, text, indent);
                    return;
                case CollectionView collection:
                    ShowRows(collection, collection.ItemsSource, collection.ItemTemplate, text, indent);
                    return;
                case TableView table:
                    foreach (var section in table.Root)
                    {
                        if (!string.IsNullOrEmpty(section.Title)) text.AppendLine($"{indent}-- {section.Title}");
                        foreach (var cell in section.OfType<ViewCell>())
                            Show(cell.View, text, indent + "  ");
                    }
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Show(child, text, indent);
        }

        /// <summary>
        /// Each row is made from the list's template, or shows its item as text when it has none.
        /// </summary>
        private void ShowRows(object list, IEnumerable source, DataTemplate template, StringBuilder text, string indent)
        {
            foreach (var item in source ?? Array.Empty<object>())
            {
                string row = item?.ToString();
                if (template != null)
                {
                    var content = (BindableObject)template.CreateContent();
                    content.BindingContext = item;
                    var view = content is ViewCell cell ? cell.View : (Element)content;
                    var cellText = new StringBuilder();
                    Show(view, cellText, "");
                    row = string.Join(" | ", cellText.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
                }
                text.AppendLine($"{indent}{Number(list, item)} row {row}");
            }
        }
    }
}
