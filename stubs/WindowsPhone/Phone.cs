// Stand-in for the phone: its pages, frame and shell (Microsoft.Phone) and the toolkit's date and list pickers.
// Written from the app's calls so that it builds and runs on .NET; it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
        public ApplicationBar ApplicationBar { get; set; }

        public NavigationService NavigationService { get; internal set; }

        public NavigationContext NavigationContext { get; internal set; }

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected virtual void OnBackKeyPress(CancelEventArgs e)
        {
        }

        internal void NavigatedTo()
        {
            // Raised with empty event args, unlike the phone's NavigationEventArgs, which carry
            // the page's Uri and the navigation mode; the page being left gets no OnNavigatedFrom
            // call here.
            OnNavigatedTo(new NavigationEventArgs());
        }

        // Returns whether the page cancelled the back key.
        internal bool BackKeyPress()
        {
            CancelEventArgs e = new CancelEventArgs();
            OnBackKeyPress(e);
            return e.Cancel;
        }
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public PhoneApplicationFrame()
        {
            Instance = this;
        }

        // The frame that the phone navigates at launch.
        internal static PhoneApplicationFrame Instance { get; private set; }

        public object Content { get; private set; }

        public bool CanGoBack
        {
            get { return backStack.Count > 0; }
        }

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        // Opens the page whose XAML the app's assembly holds at the Uri's path, as a new object of its x:Class.
        public bool Navigate(Uri source)
        {
            string[] parts = source.OriginalString.Split('?', 2);
            Assembly assembly = Application.Current.GetType().Assembly;
            string className = XamlLoader.ClassOf(assembly, parts[0].TrimStart('/'));
            if (className == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return false;
            }

            PhoneApplicationPage page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(className, true));
            page.NavigationService = new NavigationService(this);
            page.NavigationContext = new NavigationContext(parts.Length > 1 ? parts[1] : "");
            if (Content != null)
                backStack.Push((PhoneApplicationPage)Content);
            // The page is shown at once, before Navigate returns, whereas the phone's frame
            // navigates asynchronously.
            Show(page);
            return true;
        }

        // Returns to the page object that was left.
        public void GoBack()
        {
            Show(backStack.Pop());
        }

        private void Show(PhoneApplicationPage page)
        {
            Content = page;
            page.NavigatedTo();
            Navigated?.Invoke(this, new NavigationEventArgs());
        }
    }

    public class DateTimeValueChangedEventArgs : EventArgs
    {
        public DateTimeValueChangedEventArgs(DateTime? oldDateTime, DateTime? newDateTime)
        {
            OldDateTime = oldDateTime;
            NewDateTime = newDateTime;
        }

        public DateTime? OldDateTime { get; private set; }

        public DateTime? NewDateTime { get; private set; }
    }

    public class DatePicker : FrameworkElement
    {
        // A new picker holds today's date, as the toolkit's does.
        private DateTime? value = DateTime.Now.Date;

        public event EventHandler<DateTimeValueChangedEventArgs> ValueChanged;

        public DateTime? Value
        {
            get { return value; }
            set
            {
                if (this.value == value)
                    return;
                DateTime? old = this.value;
                this.value = value;
                ValueChanged?.Invoke(this, new DateTimeValueChangedEventArgs(old, value));
            }
        }
    }

    public class ListPicker : FrameworkElement
    {
        private IEnumerable itemsSource;
        private object selectedItem;

        public event SelectionChangedEventHandler SelectionChanged;

        // New items keep an equal selected item where they hold one, else the first is selected.
        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                List<object> items = value.Cast<object>().ToList();
                SelectedItem = items.Contains(selectedItem) ? selectedItem : items.FirstOrDefault();
            }
        }

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                if (Equals(selectedItem, value))
                    return;
                selectedItem = value;
                // The toolkit's SelectionChangedEventArgs carry AddedItems and RemovedItems, but
                // the ones raised here are empty.
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class ApplicationBar
    {
        public IList Buttons { get; } = new List<object>();
    }

    /// <summary>
    /// Unlike the phone's button, this one has no IconUri, and Click is raised only through the
    /// host's Tap.
    /// </summary>
    public class ApplicationBarIconButton
    {
        public string Text { get; set; }

        public bool IsEnabled { get; set; } = true;

        public event EventHandler Click;

        // A tap on a disabled button does nothing.
        internal void Tap()
        {
            if (IsEnabled)
                Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ClosingEventArgs> Closing;

        // The stand-in phone neither deactivates nor reactivates an app.
#pragma warning disable 67
        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;
#pragma warning restore 67

        internal void RaiseLaunching()
        {
            Launching?.Invoke(this, new LaunchingEventArgs());
        }

        internal void RaiseClosing()
        {
            Closing?.Invoke(this, new ClosingEventArgs());
        }
    }
}
