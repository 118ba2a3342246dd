// Stand-in for the phone itself: launches the app as the phone does, prints the current page, and
// carries out typed commands on its controls (see README).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace PhoneHost
{
    public class Phone
    {
        private readonly TextWriter output;

        public Phone(TextWriter output)
        {
            this.output = output;
        }

        public PhoneApplicationFrame Frame { get; private set; }

        public PhoneApplicationPage Page
        {
            get { return (PhoneApplicationPage)Frame.Content; }
        }

        // Creates the app, raises Launching and opens the manifest's DefaultTask page.
        public void Launch()
        {
            Assembly app = Assembly.Load("HouseholdBook");
            XElement manifest;
            using (Stream stream = app.GetManifestResourceStream("Properties/WMAppManifest.xml"))
                manifest = XElement.Load(stream);
            Activator.CreateInstance(app.GetTypes().Single(type => type.IsSubclassOf(typeof(Application))));
            PhoneApplicationService.Current.RaiseLaunching();
            Frame = PhoneApplicationFrame.Instance;
            string page = (string)manifest.Descendants().Single(task => task.Name.LocalName == "DefaultTask").Attribute("NavigationPage");
            Frame.Navigate(new Uri("/" + page, UriKind.Relative));
        }

        public void Close()
        {
            PhoneApplicationService.Current.RaiseClosing();
        }

        // Carries out one command; false when the back key has left the app.
        public bool Run(string line)
        {
            string[] words = line.Split(' ', 3);
            string name = words.Length > 1 ? words[1] : "";
            string text = words.Length > 2 ? words[2] : "";
            switch (words[0])
            {
                case "tap":
                    Find<ApplicationBarIconButton>(name)?.Tap();
                    break;
                case "type":
                    TextBox box = Find<TextBox>(name);
                    if (box != null)
                    {
                        box.Focus();
                        box.Type(text);
                    }
                    break;
                case "check":
                    RadioButton radio = Find<RadioButton>(name);
                    if (radio != null)
                        radio.IsChecked = true;
                    break;
                case "date":
                    DatePicker picker = Find<DatePicker>(name);
                    if (picker != null && DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                        picker.Value = date;
                    else if (picker != null)
                        output.WriteLine("a date is yyyy-MM-dd");
                    break;
                case "pick":
                    ListPicker list = Find<ListPicker>(name);
                    object item = list?.ItemsSource?.Cast<object>().FirstOrDefault(choice => choice.ToString() == text);
                    if (item != null)
                        list.SelectedItem = item;
                    else if (list != null)
                        output.WriteLine("no item " + text);
                    break;
                case "select":
                    ListBox rows = Find<ListBox>(name);
                    if (rows != null && int.TryParse(text, out int index) && index >= 0 && index < (rows.ItemsSource?.Cast<object>().Count() ?? 0))
                        rows.SelectedIndex = index;
                    else if (rows != null)
                        output.WriteLine("no row " + text);
                    break;
                case "back":
                    if (!Page.BackKeyPress())
                    {
                        if (!Frame.CanGoBack)
                        {
                            Close();
                            return false;
                        }
                        Frame.GoBack();
                    }
                    break;
                default:
                    output.WriteLine("commands: tap, type, check, date, pick, select, back");
                    break;
            }
            return true;
        }

        private T Find<T>(string name) where T : class
        {
            T found = Page.FindName(name) as T;
            if (found == null)
                output.WriteLine("no " + typeof(T).Name + " " + name);
            return found;
        }

        // Each named control of the current page with its value.
        public void Print()
        {
            if (Frame.Content == null)
            {
                output.WriteLine("(no page)");
                return;
            }
            output.WriteLine("== " + Page.GetType().Name + " ==");
            foreach (var named in Page.Scope.Names)
            {
                string value = Describe(named.Value);
                if (value != null)
                    output.WriteLine(named.Key + ": " + value);
            }
        }

        private static string Describe(object control)
        {
            switch (control)
            {
                case TextBlock block:
                    return block.Text;
                case TextBox box:
                    return "\"" + box.Text + "\"";
                case RadioButton radio:
                    return (radio.IsChecked == true ? "(x) " : "( ) ") + radio.Content;
                case DatePicker picker:
                    return picker.Value?.ToString("yyyy-MM-dd");
                case ListPicker list:
                    return list.SelectedItem + "  [" + string.Join(", ", (list.ItemsSource ?? new object[0]).Cast<object>()) + "]";
                case ListBox rows:
                    IEnumerable items = rows.ItemsSource ?? new object[0];
                    return items.Cast<object>().Count() + " rows" + string.Concat(items.Cast<object>().Select((row, index) => "\n  " + index + ": "
                        + string.Join(" ", row.GetType().GetProperties().Select(field => field.Name + "=" + field.GetValue(row)))));
                case ApplicationBarIconButton button:
                    return button.Text + (button.IsEnabled ? " [enabled]" : " [disabled]");
                default:
                    return null;
            }
        }
    }
}
