/*
 * Edits one household-book row kept in a LINQ to SQL database in isolated storage: a query-string
 * No picks an existing row to load, and without one the page builds a new row. The NO field
 * carries that choice from OnNavigatedTo to the save and delete handlers, with -1 meaning a new
 * entry. Every text or date change reruns formCheck, which enables saving only for a non-empty
 * name and a whole, nonzero, unsigned amount.
 */
using System;
using System.Data.Linq;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace HouseholdBook
{
    public partial class Edit : PhoneApplicationPage
    {
        private AccountDataContext db = new AccountDataContext("isostore:/AccountDB.sdf");
        /// <summary>
        /// -1 means a new entry; any other value is the No key of the row being edited and stays
        /// set across later navigations to this page instance.
        /// </summary>
        private int NO = -1;
        private bool saveFlg;

        public Edit()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            if (NavigationContext.QueryString.ContainsKey("No"))
            {
                NO = int.Parse(NavigationContext.QueryString["No"]);
                // Clearing the query string makes a later OnNavigatedTo on this instance skip this
                // branch, so the form is not reloaded over values typed since; NO still holds the
                // key.
                NavigationContext.QueryString.Clear();

                ((ApplicationBarIconButton)ApplicationBar.Buttons[1]).IsEnabled = true;

                setForm();
            }
            else if (NO == -1)
            {
                ((ApplicationBarIconButton)ApplicationBar.Buttons[1]).IsEnabled = false;
            }

            formCheck();
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            base.OnBackKeyPress(e);
        }

        private void setForm()
        {
            AccountTable getAccount = db.AccountTable.Where(accounttable => accounttable.No == NO).First();

            // The date is rebuilt as month/day/year text and read in that order whatever the
            // phone's culture.
            Date.Value = DateTime.Parse(getAccount.Month + "/" + getAccount.Day + "/" + getAccount.Year, CultureInfo.InvariantCulture);
            Name.Text = getAccount.Name;
            // A row keeps the amount in one of Income or Expense and 0 in the other, so the
            // nonzero column fills Amount; Income 0 and Expense 500 shows 500 with Expense
            // checked.
            Amount.Text = ((getAccount.Income == 0) ? getAccount.Expense : getAccount.Income).ToString();
            Income.IsChecked = ((getAccount.Income == 0) ? false : true);
            Expense.IsChecked = ((getAccount.Expense == 0) ? false : true);
            Item.Text = getAccount.Item;
        }

        private void formCheck()
        {
            int numberCheck;
            bool isNumber = int.TryParse(Amount.Text, out numberCheck);

            // int.TryParse accepts surrounding spaces and a sign, so the character checks reject
            // text such as " 5" or "-5"; "12a" fails TryParse and empty text fails the first
            // tests.
            if (Name.Text != "" && Amount.Text != "" && (isNumber) && (!Amount.Text.Contains(" ")) && (!Amount.Text.Contains("-")) && (!Amount.Text.Contains(".")) && (!Amount.Text.Contains("#")) && (!Amount.Text.Contains("*")))
            {
                // A parsed 0 is well-formed text but still disables saving, since an entry needs
                // an amount.
                if (int.Parse(Amount.Text) != 0)
                {
                    ((ApplicationBarIconButton)ApplicationBar.Buttons[0]).IsEnabled = true;
                    saveFlg = true;
                }
                else
                {
                    ((ApplicationBarIconButton)ApplicationBar.Buttons[0]).IsEnabled = false;
                    saveFlg = false;
                }
            }
            else
            {
                ((ApplicationBarIconButton)ApplicationBar.Buttons[0]).IsEnabled = false;
                saveFlg = false;
            }
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            // The count covers every row; with rows 0, 1 and 4 the new key is 4 + 1 = 5, and an
            // empty table gives 0.
            int newNo = db.AccountTable.Count(accounttable => accounttable.No == accounttable.No) > 0 ? db.AccountTable.Select(accounttable => accounttable.No).Max() + 1 : 0;

            int year;
            int month;
            int day;
            int income;
            int expense;

            // Each part comes from formatting the picked date, so a March value gives "MM" = "03",
            // parsed as 3.
            year = int.Parse(DateTime.Parse(Date.Value.ToString()).ToString("yyyy"));
            month = int.Parse(DateTime.Parse(Date.Value.ToString()).ToString("MM"));
            day = int.Parse(DateTime.Parse(Date.Value.ToString()).ToString("dd"));
            // Only the Income button decides the column; when it is unchecked the amount goes to
            // Expense.
            if (Income.IsChecked.Value)
            {
                income = int.Parse(Amount.Text);
                expense = 0;
            }
            else
            {
                income = 0;
                expense = int.Parse(Amount.Text);
            }

            AccountTable account;
            if (NO == -1)
            {
                account = new AccountTable() { No = newNo, Year = year, Month = month, Day = day, Name = Name.Text, Income = income, Expense = expense, Item = Item.Text };
                db.AccountTable.InsertOnSubmit(account);
            }
            else
            {
                account = db.AccountTable.Single(x => x.No == NO);
                account.Year = year;
                account.Month = month;
                account.Day = day;
                account.Name = Name.Text;
                account.Income = income;
                account.Expense = expense;
                account.Item = Item.Text;
            }

            try
            {
                db.SubmitChanges();

                // GoBack runs only after a successful submit; on an exception the page stays open
                // and shows the exception text.
                NavigationService.GoBack();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void deleteBtn_Click(object sender, EventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("削除しますか？", "", MessageBoxButton.OKCancel);
            switch (result)
            {
                case MessageBoxResult.OK:
                    // OnNavigatedTo disables this button while NO is -1, so NO here is expected to
                    // name a loaded row; Single throws unless exactly one row matches.
                    AccountTable account = db.AccountTable.Single(x => x.No == NO);
                    db.AccountTable.DeleteOnSubmit(account);
                    db.SubmitChanges();

                    NavigationService.GoBack();
                    break;
                default:
                    break;
            }
        }

        private void Name_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting all text on focus lets a newly typed value replace the old one directly.
            Name.SelectAll();
        }

        private void Amount_GotFocus(object sender, RoutedEventArgs e)
        {
            Amount.SelectAll();
        }

        private void Item_GotFocus(object sender, RoutedEventArgs e)
        {
            Item.SelectAll();
        }

        private void Date_ValueChanged(object sender, DateTimeValueChangedEventArgs e)
        {
            formCheck();
        }

        /// <summary>
        /// Text and date changes both revalidate, so the save button follows the current form
        /// contents.
        /// </summary>
        private void TextBoxChanged(object sender, TextChangedEventArgs e)
        {
            formCheck();
        }
    }
}
