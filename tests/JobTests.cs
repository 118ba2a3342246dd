/*
 * Drives the household-book app end to end through a PhoneHost Phone, sending text commands such
 * as tap, type, check, date, select, pick and back. Each test points ISOSTORE at an empty temp
 * directory before launching, so the app's database starts empty. Run fails the test at the first
 * command Phone.Run rejects. Assertions read named controls on the current page through Find, or
 * open the database directly through Stored. Add chains the commands for one full entry, and its
 * closing save tap returns the app to MainPage.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using PhoneHost;
using Xunit;

// The tests share one store and the phone's statics, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HouseholdBook.Tests
{
    // Each test starts the app as the phone does, on an empty store, and drives it with the phone's commands.
    public class JobTests : IDisposable
    {
        /// <summary>
        /// A culture that writes the day before the month, so tests that switch to it check that
        /// dates show and are stored the same way as under the default culture.
        /// </summary>
        private static readonly CultureInfo DayFirst = new CultureInfo("en-GB");
        /// <summary>
        /// Month names in fiscal order, April to March. Each name joined with Income or Expense
        /// names a TextBlock, such as AprilIncome.
        /// </summary>
        private static readonly string[] Months = { "April", "May", "June", "July", "August", "September", "October", "November", "December", "January", "February", "March" };
        /// <summary>
        /// Midnight on the 1st of the current month. It is computed once, when the type loads.
        /// </summary>
        private static readonly DateTime ThisMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        /// <summary>
        /// The phone is given TextWriter.Null as its writer, so nothing written there is kept.
        /// </summary>
        private readonly Phone phone = new Phone(TextWriter.Null);
        /// <summary>
        /// Captured as each instance is built so Dispose can restore it after tests that switch to
        /// DayFirst.
        /// </summary>
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;

        public JobTests()
        {
            // The variable is set and the old directory deleted before Launch, so the app opens a
            // fresh store rather than data left by an earlier test.
            string store = Path.Combine(Path.GetTempPath(), "HouseholdBook.Tests");
            Environment.SetEnvironmentVariable("ISOSTORE", store);
            if (Directory.Exists(store))
                Directory.Delete(store, true);
            phone.Launch();
        }

        /// <summary>
        /// xUnit disposes each test's instance, so the culture a test switched to does not leak
        /// into the next test.
        /// </summary>
        public void Dispose()
        {
            CultureInfo.CurrentCulture = culture;
        }

        /// <summary>
        /// The command text doubles as the failure message, which shows which step was refused.
        /// </summary>
        private void Run(params string[] lines)
        {
            foreach (string line in lines)
                Assert.True(phone.Run(line), line);
        }

        /// <summary>
        /// The yyyy-MM-dd pattern gives the date command the same shape under any culture. kind is
        /// the name of the radio button to check, Income or Expense.
        /// </summary>
        private void Add(DateTime date, string name, string kind, string amount, string item)
        {
            Run("tap addBtn", "date Date " + date.ToString("yyyy-MM-dd"), "type Name " + name, "check " + kind, "type Amount " + amount, "type Item " + item, "tap saveBtn");
        }

        /// <summary>
        /// A control of another type makes the cast throw. For class types, a missing name comes
        /// back as null.
        /// </summary>
        private T Find<T>(string name)
        {
            return (T)phone.Page.FindName(name);
        }

        private string Text(string name)
        {
            return Find<TextBlock>(name).Text;
        }

        private string[] Names(string list)
        {
            // This expects ItemsSource to hold AccountTable entries. Cast throws on anything else.
            return Find<ListBox>(list).ItemsSource.Cast<AccountTable>().Select(entry => entry.Name).ToArray();
        }

        private static AccountTable[] Stored()
        {
            // This opens the same database file the app writes. Ordering by No puts entries in the
            // order they were saved, starting at 0.
            return new AccountDataContext("isostore:/AccountDB.sdf").AccountTable.OrderBy(entry => entry.No).ToArray();
        }

        [Fact]
        public void StartOpensMainPageOnThisMonthWithEmptyTotals()
        {
            Assert.IsType<MainPage>(phone.Page);
            Assert.Same(phone.Frame, Application.Current.RootVisual);
            Assert.Empty(Names("MonthListBox"));
            // There are 12 months with two totals each, plus nine period totals, so 33 TextBlocks
            // must all read 0.
            foreach (string total in Months.SelectMany(month => new[] { month + "Income", month + "Expense" })
                .Concat(new[] { "MonthTotalIncome", "MonthTotalExpense", "MonthSum", "YearTotalIncome", "YearTotalExpense", "NendoSum", "DetailTotalIncome", "DetailTotalExpense", "DetailSum" }))
                Assert.Equal("0", Text(total));
            // The default period is the whole current month. In February of a non-leap year,
            // AddMonths(1) gives the 1st of March, and minus one day gives the 28th.
            Assert.Equal(ThisMonth, Find<DatePicker>("StartTime").Value);
            Assert.Equal(ThisMonth.AddMonths(1).AddDays(-1), Find<DatePicker>("EndTime").Value);
            Assert.Equal("すべて", Find<ListPicker>("ItemPicker").SelectedItem);
            Assert.True(Find<ApplicationBarIconButton>("addBtn").IsEnabled);

            // A phone whose culture puts the day before the month starts on the same period.
            CultureInfo.CurrentCulture = DayFirst;
            // The app is launched again on the same store, this time under the day-first culture.
            phone.Launch();
            Assert.Equal(ThisMonth, Find<DatePicker>("StartTime").Value);
            Assert.Equal(ThisMonth.AddMonths(1).AddDays(-1), Find<DatePicker>("EndTime").Value);
        }

        [Fact]
        public void AddStoresNewEntriesAndMainPageShowsThem()
        {
            Run("tap addBtn");
            Assert.IsType<Edit>(phone.Page);
            Assert.False(Find<ApplicationBarIconButton>("deleteBtn").IsEnabled);
            Assert.False(Find<ApplicationBarIconButton>("saveBtn").IsEnabled);
            // AddDays(4) is the 5th, which is why the stored Day is 5.
            Run("date Date " + ThisMonth.AddDays(4).ToString("yyyy-MM-dd"), "type Name 給料", "check Income", "type Amount 300000", "type Item 給与");
            Assert.True(Find<ApplicationBarIconButton>("saveBtn").IsEnabled);
            Run("tap saveBtn");
            Assert.IsType<MainPage>(phone.Page);
            Add(ThisMonth.AddDays(2), "スーパー", "Expense", "4500", "食費");

            AccountTable[] stored = Stored();
            // No starts at 0 and rises with each save.
            Assert.Equal(new[] { 0, 1 }, stored.Select(entry => entry.No));
            Assert.Equal((ThisMonth.Year, ThisMonth.Month, 5, 300000, 0, "給与"), (stored[0].Year, stored[0].Month, stored[0].Day, stored[0].Income, stored[0].Expense, stored[0].Item));
            Assert.Equal((3, 0, 4500), (stored[1].Day, stored[1].Income, stored[1].Expense));
            // The list runs by day, the 3rd before the 5th, not by save order.
            Assert.Equal(new[] { "スーパー", "給料" }, Names("MonthListBox"));
            // 300000 income minus 4500 expense gives 295500.
            Assert.Equal("295500", Text("MonthSum"));
        }

        [Fact]
        public void ChangeFromEitherListUpdatesTheOpenedEntry()
        {
            // The form keeps the entry's date on a phone whose culture puts the day before the month.
            CultureInfo.CurrentCulture = DayFirst;
            Add(ThisMonth.AddDays(4), "給料", "Income", "300000", "給与");
            Run("select MonthListBox 0");
            Assert.IsType<Edit>(phone.Page);
            Assert.Equal(ThisMonth.AddDays(4), Find<DatePicker>("Date").Value);
            Assert.Equal(("給料", "300000", "給与"), (Find<TextBox>("Name").Text, Find<TextBox>("Amount").Text, Find<TextBox>("Item").Text));
            Assert.Equal((true, false), (Find<RadioButton>("Income").IsChecked, Find<RadioButton>("Expense").IsChecked));
            Assert.True(Find<ApplicationBarIconButton>("deleteBtn").IsEnabled);

            // Switching the kind to Expense moves the whole amount: Income drops to 0 and Expense
            // takes 280000, so the month sum becomes -280000.
            Run("check Expense", "type Amount 280000", "tap saveBtn");
            AccountTable changed = Assert.Single(Stored());
            Assert.Equal((0, 280000), (changed.Income, changed.Expense));
            Assert.Equal("-280000", Text("MonthSum"));

            // The entry also appears in the detail list, because the default search period is the
            // current month.
            Run("select DetailListBox 0", "type Name 家賃", "tap saveBtn");
            Assert.Equal("家賃", Assert.Single(Stored()).Name);
            Assert.Equal(new[] { "家賃" }, Names("DetailListBox"));
        }

        [Fact]
        public void DeleteAsksThenRemovesTheEntry()
        {
            Add(ThisMonth, "本", "Expense", "1200", "");
            Run("select MonthListBox 0");
            // Each deleteBtn tap takes the next queued answer. The cancel keeps the entry and
            // stays on Edit, and the ok deletes it.
            Console.SetIn(new StringReader("cancel\nok\n"));
            Run("tap deleteBtn");
            Assert.IsType<Edit>(phone.Page);
            Assert.Single(Stored());
            Run("tap deleteBtn");
            Assert.IsType<MainPage>(phone.Page);
            Assert.Empty(Stored());
            Assert.Empty(Names("MonthListBox"));
        }

        [Fact]
        public void BackLeavesEditWithoutSaving()
        {
            // back leaves the filled form without tapping save, so nothing reaches the store.
            Run("tap addBtn", "type Name 本", "check Income", "type Amount 5", "back");
            Assert.IsType<MainPage>(phone.Page);
            Assert.Empty(Stored());
        }

        [Fact]
        public void SaveNeedsANameAndAnAmountOfPlainDigitsThatIsNotZero()
        {
            Run("tap addBtn", "type Name 本", "type Amount 100");
            Assert.True(Find<ApplicationBarIconButton>("saveBtn").IsEnabled);
            // Refused in turn: empty, a minus sign, a leading space, a decimal point, a letter,
            // and all zeros, which are plain digits but worth zero.
            foreach (string amount in new[] { "", "-5", " 5", "1.5", "12a", "000" })
            {
                Run("type Amount " + amount);
                Assert.False(Find<ApplicationBarIconButton>("saveBtn").IsEnabled, amount);
            }
            Run("type Amount 100", "type Name ");
            Assert.False(Find<ApplicationBarIconButton>("saveBtn").IsEnabled);
        }

        [Fact]
        public void ThisMonthListsAndTotalsOnlyThisCalendarMonth()
        {
            // Entries go in out of day order. The 9th-day entry, the day before ThisMonth, and the
            // same month a year back all test the month filter.
            Add(ThisMonth.AddDays(9), "b", "Expense", "5000", "");
            Add(ThisMonth.AddDays(1), "a", "Income", "1000", "");
            Add(ThisMonth.AddDays(-1), "last month", "Income", "70000", "");
            Add(ThisMonth.AddYears(-1), "a year ago", "Income", "800000", "");
            Assert.Equal(new[] { "a", "b" }, Names("MonthListBox"));
            // 1000 income minus 5000 expense gives -4000.
            Assert.Equal(("1000", "5000", "-4000"), (Text("MonthTotalIncome"), Text("MonthTotalExpense"), Text("MonthSum")));
        }

        [Fact]
        public void FiscalYearRunsFromAprilToMarch()
        {
            // The fiscal year starts on 1 April. In February it began the previous April, and from
            // April onward it began this April.
            int start = DateTime.Now.Month >= 4 ? DateTime.Now.Year : DateTime.Now.Year - 1;
            Add(new DateTime(start, 3, 31), "before", "Income", "1", "");
            Add(new DateTime(start, 4, 1), "april", "Income", "20", "");
            Add(new DateTime(start, 12, 15), "december", "Expense", "300", "");
            Add(new DateTime(start + 1, 3, 31), "march", "Expense", "4000", "");
            Add(new DateTime(start + 1, 4, 1), "after", "Income", "50000", "");
            // MarchIncome stays 0 because "before" falls on 31 March of the previous fiscal year.
            Assert.Equal(("20", "300", "4000", "0"), (Text("AprilIncome"), Text("DecemberExpense"), Text("MarchExpense"), Text("MarchIncome")));
            // Income is 20 and expense is 300 + 4000 = 4300, so the sum is 20 - 4300 = -4280. The
            // 1 and the 50000 lie outside the year.
            Assert.Equal(("20", "4300", "-4280"), (Text("YearTotalIncome"), Text("YearTotalExpense"), Text("NendoSum")));
        }

        [Fact]
        public void SearchListsThePeriodAndItemAndKeepsThemAfterEdit()
        {
            Add(new DateTime(2025, 5, 21), "after", "Income", "4000", "交通");
            Add(new DateTime(2025, 5, 20), "end", "Income", "300", "交通");
            Add(new DateTime(2025, 5, 10), "start", "Expense", "20", "食費");
            Add(new DateTime(2025, 5, 9), "before", "Income", "1", "食費");
            // The 9th and 21st lie just outside the 10th-to-20th range, so this shows both ends
            // are inclusive.
            Run("date StartTime 2025-05-10", "date EndTime 2025-05-20");
            Assert.Equal(new[] { "start", "end" }, Names("DetailListBox"));
            // 300 - 20 = 280. The 4000 and 1 are excluded.
            Assert.Equal(("300", "20", "280"), (Text("DetailTotalIncome"), Text("DetailTotalExpense"), Text("DetailSum")));
            // The picker's first entry is the catch-all, followed by each item once.
            Assert.Equal(new object[] { "すべて", "交通", "食費" }, Find<ListPicker>("ItemPicker").ItemsSource.Cast<object>());

            Run("pick ItemPicker 交通");
            Assert.Equal(new[] { "end" }, Names("DetailListBox"));
            Assert.Equal(("300", "0", "300"), (Text("DetailTotalIncome"), Text("DetailTotalExpense"), Text("DetailSum")));

            // After editing, the app returns with the start date and item filter kept, and the
            // detail total shows the new 333.
            Run("select DetailListBox 0", "type Amount 333", "tap saveBtn");
            Assert.Equal(new DateTime(2025, 5, 10), Find<DatePicker>("StartTime").Value);
            Assert.Equal("交通", Find<ListPicker>("ItemPicker").SelectedItem);
            Assert.Equal("333", Text("DetailTotalIncome"));

            // Picking the catch-all entry again lists both entries in the period.
            Run("pick ItemPicker すべて");
            Assert.Equal(new[] { "start", "end" }, Names("DetailListBox"));
        }
    }
}
