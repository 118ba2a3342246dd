// Stand-in for the phone: the Silverlight classes (System.Windows) that HouseholdBook's code and XAML use.
// Written from the app's calls so that it builds and runs on .NET; it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Phone.Controls;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public Interop.SilverlightHost Host { get; } = new Interop.SilverlightHost();

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator);
        }

        internal void RaiseUnhandledException(Exception exception)
        {
            UnhandledException?.Invoke(this, new ApplicationUnhandledExceptionEventArgs(exception));
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            ExceptionObject = exception;
        }

        /// <summary>
        /// Silverlight's args also carry a Handled flag, which this stub lacks.
        /// </summary>
        public Exception ExceptionObject { get; private set; }
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        // The names and elements of the XAML that created this element, or that this root loaded.
        internal XamlScope Scope;

        public object FindName(string name)
        {
            object found = null;
            Scope?.Names.TryGetValue(name, out found);
            return found;
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public enum MessageBoxResult
    {
        None,
        OK,
        Cancel
    }

    // The phone's message box: the text goes to the console, and with OK and Cancel the answer
    // ("ok" or "cancel") is read from the next line of input.
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, "", MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("[MessageBox] " + caption + messageBoxText);
            if (button == MessageBoxButton.OK)
                return MessageBoxResult.OK;
            Console.WriteLine("ok / cancel ?");
            return Console.ReadLine()?.Trim() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Grid : FrameworkElement
    {
    }

    public class StackPanel : FrameworkElement
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class TextChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    public class TextBox : FrameworkElement
    {
        private string text = "";
        private int selectionStart;
        private int selectionLength;

        public event RoutedEventHandler GotFocus;

        public event TextChangedEventHandler TextChanged;

        public string Text
        {
            get { return text; }
            set
            {
                if (text == value)
                    return;
                text = value;
                TextChanged?.Invoke(this, new TextChangedEventArgs());
            }
        }

        // A tap puts the caret at the end of the text; GotFocus handlers may then select.
        public bool Focus()
        {
            selectionStart = text.Length;
            selectionLength = 0;
            GotFocus?.Invoke(this, new RoutedEventArgs());
            return true;
        }

        public void SelectAll()
        {
            selectionStart = 0;
            selectionLength = text.Length;
        }

        // Typed text replaces the selection.
        internal void Type(string typed)
        {
            Text = text.Substring(0, selectionStart) + typed + text.Substring(selectionStart + selectionLength);
        }
    }

    public class RadioButton : FrameworkElement
    {
        private bool? isChecked = false;

        public object Content { get; set; }

        public string GroupName { get; set; }

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                // Unlike Silverlight, no Checked or Unchecked event is raised. Buttons are grouped
                // by GroupName over the whole XAML scope, so buttons whose GroupName is null all
                // exclude each other, not just their siblings within one panel.
                isChecked = value;
                if (value == true && Scope != null)
                    foreach (RadioButton other in Scope.Elements.OfType<RadioButton>())
                        if (other != this && other.GroupName == GroupName)
                            other.isChecked = false;
            }
        }
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class ListBox : FrameworkElement
    {
        private IEnumerable itemsSource;
        private int selectedIndex = -1;

        public event SelectionChangedEventHandler SelectionChanged;

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                SelectedIndex = -1;
                itemsSource = value;
            }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (selectedIndex == value)
                    return;
                selectedIndex = value;
                // Raised with empty args, while Silverlight's list AddedItems and RemovedItems.
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }

        public object SelectedItem
        {
            get { return selectedIndex < 0 ? null : itemsSource.Cast<object>().ElementAt(selectedIndex); }
            set { SelectedIndex = value == null ? -1 : itemsSource.Cast<object>().ToList().IndexOf(value); }
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }

    public sealed class NavigationService
    {
        private readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }

        public void GoBack()
        {
            frame.GoBack();
        }
    }

    public sealed class NavigationContext
    {
        internal NavigationContext(string query)
        {
            QueryString = query.Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('=', 2))
                .ToDictionary(pair => Uri.UnescapeDataString(pair[0]), pair => pair.Length > 1 ? Uri.UnescapeDataString(pair[1]) : "");
        }

        public IDictionary<string, string> QueryString { get; private set; }
    }
}

// Namespaces that the app's files name in a using but whose types it doesn't use.
namespace System.Windows.Documents
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace System.Windows.Ink
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal static class NamespacePlaceholder
    {
    }
}
