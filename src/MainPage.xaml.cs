/*
 * Drives the household-book main page: each time the page is shown it makes sure the local SQL CE
 * database exists, then fills the current month's list and totals, the April-to-March year's
 * per-month totals, and the item filter from the AccountTable rows. A detail search lists and
 * totals the rows between the two date pickers, optionally limited to one item, and runs again
 * whenever either date or the item selection changes. The change handlers are attached only on the
 * first visit, after the pickers have their starting values, and the end date's first assignment
 * starts the first search. Tapping a row in either list opens the Edit page with that row's No,
 * while the add button opens it with no number. Each query method builds its own data context on
 * the same isolated-storage file.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace HouseholdBook
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Rows shown in MonthListBox, in the same order; MonthListBox_SelectionChanged maps the
        /// selected index back to a row through this list, so setThisYear replaces it together with
        /// the ItemsSource.
        /// </summary>
        List<AccountTable> monthlist = new List<AccountTable>();
        /// <summary>
        /// Rows shown in DetailListBox; DetailTable replaces this list and the ItemsSource
        /// together, which keeps the indexes aligned for DetailListBox_SelectionChanged.
        /// </summary>
        List<AccountTable> detaillist = new List<AccountTable>();

        // 検索スイッチ
        bool eventFlg = true;

        // コンストラクタ
        public MainPage()
        {
            // Loads MainPage.xaml and binds the named controls to their fields, so every use of
            // those fields has to come after this call.
            InitializeComponent();
        }

        #region[初期化（メソッド）]

        //
        // 存在チェック
        //
        private void DBExistCheck()
        {
            //データベースコンテキストを作る
            AccountDataContext dataContext = new AccountDataContext(@"isostore:/AccountDB.sdf");

            //DBがもし無かったら
            if (!dataContext.DatabaseExists())
            {
                //作成者
                dataContext.CreateDatabase();

                // Creation happens only when isostore:/AccountDB.sdf is absent, so rows written in
                // earlier sessions are kept across navigations and restarts.
                List<AccountTable> accountobjects = new List<AccountTable>();

                dataContext.AccountTable.InsertAllOnSubmit(accountobjects);

                dataContext.SubmitChanges();
            }

        }

        // 今年一覧
        private void setThisYear()
        {
            //データベースコンテキスト
            AccountDataContext dataContext = new AccountDataContext(@"isostore:/AccountDB.sdf");

            //今年
            int year = int.Parse(DateTime.Now.ToString("yyyy"));
            //今月
            int month = int.Parse(DateTime.Now.ToString("MM"));
            //今月一覧
            monthlist = dataContext.AccountTable
                .Where(accounttable => accounttable.Year == year && accounttable.Month == month)
                .OrderBy(accounttable => accounttable.Day)
                .ToList();

            //リストボックスへ
            MonthListBox.ItemsSource = monthlist;

            //データ件数
            int CountIncome = dataContext.AccountTable
                            .Where(accounttable => accounttable.Year == year && accounttable.Month == month)
                            .Select(accounttable => accounttable.Income)
                            .Count();
            // Select does not filter, so this count and the one above both equal the number of
            // rows in the current month; they only decide whether the sums below are queried.
            int CountExpense = dataContext.AccountTable
                            .Where(accounttable => accounttable.Year == year && accounttable.Month == month)
                            .Select(accounttable => accounttable.Expense)
                            .Count();

            //月合計
            int TotalIncome = CountIncome > 0 ?
                dataContext.AccountTable
                           .Where(accounttable => accounttable.Year == year && accounttable.Month == month)
                           .Select(accounttable => accounttable.Income).Sum() : 0;
            // With no rows in the month both totals stay 0 instead of running Sum over an empty
            // set.
            int TotalExpense = CountExpense > 0 ?
                dataContext.AccountTable
                           .Where(accounttable => accounttable.Year == year && accounttable.Month == month)
                           .Select(accounttable => accounttable.Expense).Sum() : 0;

            MonthTotalIncome.Text = TotalIncome.ToString();
            MonthTotalExpense.Text = TotalExpense.ToString();
            // The balance is income minus expense, for example income 250000 and expense 180000
            // show 70000; it can be negative.
            MonthSum.Text = (TotalIncome - TotalExpense).ToString();
        }

        // 年度一覧
        private void setFiscalYear()
        {
            //データベースコンテキスト
            AccountDataContext dataContext = new AccountDataContext(@"isostore:/AccountDB.sdf");

            //現在の4月以降は今年、1月から3月までは去年の年度へ
            int monthnow = int.Parse(DateTime.Now.ToString("MM"));
            // The year comes from the clock and is moved back by one from January to March, so the
            // fiscal year starting in April is the one that contains today.
            int year = int.Parse(DateTime.Now.ToString("yyyy"));
            // For example, in February 2025 year becomes 2024 and nextyear 2025, so April to
            // December are read from 2024 and January to March from 2025; in May 2025 they are
            // 2025 and 2026.
            year = (1 <= monthnow && monthnow <= 3) ? year - 1 : year;
            // nextyear is the calendar year of the last three months, January to March, of this
            // fiscal year.
            int nextyear = year + 1;

            //データ件数
            int[] CountIncome = new int[12];
            // Index i holds the row count of month i + 1 in year, so April is index 3 and December
            // index 11.
            int[] CountExpense = new int[12];
            for (int i = 0; i < 12; i++)
            {
                // Count runs each query at once, so the lambda uses the current value of i before
                // the loop moves on.
                CountIncome[i] = dataContext.AccountTable
                                .Where(accounttable => accounttable.Year == year && accounttable.Month == (i + 1))
                                .Select(accounttable => accounttable.Income)
                                .Count();
                CountExpense[i] = dataContext.AccountTable
                                .Where(accounttable => accounttable.Year == year && accounttable.Month == (i + 1))
                                .Select(accounttable => accounttable.Expense)
                                .Count();
            }

            //次年度データ件数
            int[] CountNextIncome = new int[3];
            int[] CountNextExpense = new int[3];
            // Index i holds month i + 1 of nextyear, that is January, February and March.
            for (int i = 0; i < 3; i++)
            {
                CountNextIncome[i] = dataContext.AccountTable
                                    .Where(accounttable => accounttable.Year == nextyear && accounttable.Month == (i + 1))
                                    .Select(accounttable => accounttable.Income)
                                    .Count();
                CountNextExpense[i] = dataContext.AccountTable
                                    .Where(accounttable => accounttable.Year == nextyear && accounttable.Month == (i + 1))
                                    .Select(accounttable => accounttable.Expense)
                                    .Count();
            }

            //年度
            //4月
            AprilIncome.Text = (CountIncome[3] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 4)
                    .Select(accounttable => accounttable.Income).Sum() : 0).ToString();
            // Each month's text is its sum, or 0 when the count shows no rows for that month; the
            // same pattern repeats for every month below.
            AprilExpense.Text = (CountExpense[3] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 4)
                    .Select(accounttable => accounttable.Expense).Sum() : 0).ToString();
            //5月
            MayIncome.Text = (CountIncome[4] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 5)
                    .Select(accounttable => accounttable.Income).Sum() : 0).ToString();
            MayExpense.Text = (CountExpense[4] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 5)
                    .Select(accounttable => accounttable.Expense).Sum() : 0).ToString();
            //6月
            JuneIncome.Text = (CountIncome[5] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 6)
                    .Select(accounttable => accounttable.Income).Sum() : 0).ToString();
            JuneExpense.Text = (CountExpense[5] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 6)
                    .Select(accounttable => accounttable.Expense).Sum() : 0).ToString();
            //7月
            JulyIncome.Text = (CountIncome[6] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 7)
                    .Select(accounttable => accounttable.Income).Sum() : 0).ToString();
            JulyExpense.Text = (CountExpense[6] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 7)
                    .Select(accounttable => accounttable.Expense).Sum() : 0).ToString();
            //8月
            AugustIncome.Text = (CountIncome[7] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 8)
                    .Select(accounttable => accounttable.Income).Sum() : 0).ToString();
            AugustExpense.Text = (CountExpense[7] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 8)
                    .Select(accounttable => accounttable.Expense).Sum() : 0).ToString();
            //9月
            SeptemberIncome.Text = (CountIncome[8] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 9)
                    .Select(accounttable => accounttable.Income).Sum() : 0).ToString();
            SeptemberExpense.Text = (CountExpense[8] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 9)
                    .Select(accounttable => accounttable.Expense).Sum() : 0).ToString();
            //10月
            OctoberIncome.Text = (CountIncome[9] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 10)
                    .Select(accounttable => accounttable.Income).Sum() : 0).ToString();
            OctoberExpense.Text = (CountExpense[9] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 10)
                    .Select(accounttable => accounttable.Expense).Sum() : 0).ToString();
            //11月
            NovemberIncome.Text = (CountIncome[10] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 11)
                    .Select(accounttable => accounttable.Income).Sum() : 0).ToString();
            NovemberExpense.Text = (CountExpense[10] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 11)
                    .Select(accounttable => accounttable.Expense).Sum() : 0).ToString();
            //12月
            DecemberIncome.Text = (CountIncome[11] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 12)
                    .Select(accounttable => accounttable.Income).Sum() : 0).ToString();
            DecemberExpense.Text = (CountExpense[11] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == year && accounttable.Month == 12)
                    .Select(accounttable => accounttable.Expense).Sum() : 0).ToString();

            //翌年
            //1月
            JanuaryIncome.Text = (CountNextIncome[0] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == nextyear && accounttable.Month == 1)
                    .Select(accounttable => accounttable.Income).Sum() : 0).ToString();
            // January to March read from nextyear and use the CountNext arrays, continuing the
            // fiscal year into the following calendar year.
            JanuaryExpense.Text = (CountNextExpense[0] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == nextyear && accounttable.Month == 1)
                    .Select(accounttable => accounttable.Expense).Sum() : 0).ToString();
            //2月
            FebruaryIncome.Text = (CountNextIncome[1] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == nextyear && accounttable.Month == 2)
                    .Select(accounttable => accounttable.Income).Sum() : 0).ToString();
            FebruaryExpense.Text = (CountNextExpense[1] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == nextyear && accounttable.Month == 2)
                    .Select(accounttable => accounttable.Expense).Sum() : 0).ToString();
            //3月
            MarchIncome.Text = (CountNextIncome[2] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == nextyear && accounttable.Month == 3)
                    .Select(accounttable => accounttable.Income).Sum() : 0).ToString();
            MarchExpense.Text = (CountNextExpense[2] > 0 ?
                dataContext.AccountTable
                    .Where(accounttable => accounttable.Year == nextyear && accounttable.Month == 3)
                    .Select(accounttable => accounttable.Expense).Sum() : 0).ToString();

            // The year totals are rebuilt by parsing back the twelve month texts just written,
            // each a plain integer, so the totals always match the figures on screen.
            int YearIncome = int.Parse(AprilIncome.Text)
                       + int.Parse(MayIncome.Text)
                       + int.Parse(JuneIncome.Text)
                       + int.Parse(JulyIncome.Text)
                       + int.Parse(AugustIncome.Text)
                       + int.Parse(SeptemberIncome.Text)
                       + int.Parse(OctoberIncome.Text)
                       + int.Parse(NovemberIncome.Text)
                       + int.Parse(DecemberIncome.Text)
                       + int.Parse(JanuaryIncome.Text)
                       + int.Parse(FebruaryIncome.Text)
                       + int.Parse(MarchIncome.Text);

            // Expenses are added the same way, April through March.
            int YearSpend = int.Parse(AprilExpense.Text)
                       + int.Parse(MayExpense.Text)
                       + int.Parse(JuneExpense.Text)
                       + int.Parse(JulyExpense.Text)
                       + int.Parse(AugustExpense.Text)
                       + int.Parse(SeptemberExpense.Text)
                       + int.Parse(OctoberExpense.Text)
                       + int.Parse(NovemberExpense.Text)
                       + int.Parse(DecemberExpense.Text)
                       + int.Parse(JanuaryExpense.Text)
                       + int.Parse(FebruaryExpense.Text)
                       + int.Parse(MarchExpense.Text);

            YearTotalIncome.Text = YearIncome.ToString();
            YearTotalExpense.Text = YearSpend.ToString();
            // NendoSum is the fiscal-year balance, income minus expense, and may be negative.
            NendoSum.Text = (YearIncome - YearSpend).ToString();
        }

        // アイテムフィルタ
        private void setItemPicker()
        {
            //データベースコンテキスト
            AccountDataContext dataContext = new AccountDataContext(@"isostore:/AccountDB.sdf");

            // Collects each distinct non-empty Item value, sorted, as the choices for the detail
            // filter.
            List<string> items = dataContext.AccountTable
                             .Where(accounttable => accounttable.Item != "")
                             .OrderBy(accounttable => accounttable.Item)
                             .Select(accounttable => accounttable.Item)
                             .Distinct()
                             .ToList();

            // すべて is put first and is the exact string DetailTable compares against to drop the
            // item condition, so both places must use the same text.
            items.Insert(0, "すべて");

            // The list is rebuilt on every visit, so items added on the Edit page appear on
            // returning here.
            ItemPicker.ItemsSource = items;
        }
        #endregion

        #region[画面遷移時の処理]

        // 開かれた時の処理
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // The database is created if needed before any of the queries below read from it.
            DBExistCheck();

            // The monthly list, fiscal-year totals and item list are recomputed on every visit, so
            // changes made on the Edit page show when navigation comes back here.
            setThisYear();

            setFiscalYear();

            // This runs before the handlers are attached and before EndTime is set, so the picker
            // already holds its items when the first search reads ItemPicker.SelectedItem.
            setItemPicker();

            // eventFlg starts true, is cleared here and never set again, so the handlers are
            // attached once per page instance even though this method runs on every navigation.
            if (eventFlg)
            {
                eventFlg = false;

                // StartTime is set to the first of this month before the handlers are attached, so
                // this assignment starts no search. EndTime is cleared, so that its assignment below
                // changes it even on a month's last day, when the picker already holds that date.
                StartTime.Value = DateTime.Parse(DateTime.Now.ToString("MM/01/yyyy", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
                EndTime.Value = null;
                // From here on, any change to either date or to the item selection reruns
                // DetailTable.
                StartTime.ValueChanged += new EventHandler<DateTimeValueChangedEventArgs>(Period_ValueChanged);
                EndTime.ValueChanged += new EventHandler<DateTimeValueChangedEventArgs>(Period_ValueChanged);
                ItemPicker.SelectionChanged += new SelectionChangedEventHandler(ItemPicker_SelectionChanged);

                // The last day of the current month is found by taking the first of the month,
                // adding one month and stepping back one day.
                DateTime tmpDate = DateTime.Parse(DateTime.Now.ToString("yyyy/MM/01"));
                // For February 2024, 2024/02/01 becomes 2024/03/01 and then 2024/02/29, so lastDay
                // is 29; for April the same steps give 30.
                tmpDate = tmpDate.AddMonths(1).AddDays(-1);
                string lastDay = tmpDate.Day.ToString();
                // The digits of lastDay are literal characters in the format string, so in
                // February 2024 this yields 02/29/2024, parsed with the invariant culture; the
                // change fires Period_ValueChanged, which runs the first detail search.
                EndTime.Value = DateTime.Parse(DateTime.Now.ToString("MM/" + lastDay + "/yyyy", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }
            else
            {
                // On later visits the handlers already exist, so the search is rerun directly to
                // pick up edits while keeping the chosen dates and item.
                DetailTable();
            }
        }

        #endregion

        #region[明細期間検索]

        // 明細期間
        private void DetailTable()
        {
            //期間取得
            int PeriodStartYear = int.Parse(DateTime.Parse(StartTime.Value.ToString()).ToString("yyyy"));
            // Each date is split into year, month and day by formatting, and the parts are packed
            // below into yyyymmdd numbers.
            int PeriodStartMonth = int.Parse(DateTime.Parse(StartTime.Value.ToString()).ToString("MM"));
            int PeriodStartDay = int.Parse(DateTime.Parse(StartTime.Value.ToString()).ToString("dd"));
            // Both pickers hold dates before the first search: StartTime is set before the
            // handlers are attached, and EndTime's assignment is what starts it.
            int PeriodEndYear = int.Parse(DateTime.Parse(EndTime.Value.ToString()).ToString("yyyy"));
            int PeriodEndMonth = int.Parse(DateTime.Parse(EndTime.Value.ToString()).ToString("MM"));
            int PeriodEndDay = int.Parse(DateTime.Parse(EndTime.Value.ToString()).ToString("dd"));

            //アイテム
            string item = ItemPicker.SelectedItem.ToString();

            //データベースコンテキスト
            AccountDataContext dataContext = new AccountDataContext(@"isostore:/AccountDB.sdf");

            //合計
            int TotalIncome = 0;
            // Totals stay 0 whenever the count shows no matching rows.
            int TotalExpense = 0;

            //データ件数
            int CountIncome = 0;
            int CountExpense = 0;

            //期間検索
            if (item == "すべて")
            {
                // Row dates and period bounds are compared as yyyymmdd numbers, e.g. 15 July 2024
                // is 2024*10000 + 7*100 + 15 = 20240715; both ends are inclusive and the year
                // dominates, so periods crossing a year boundary compare correctly. A start after
                // the end matches no rows and leaves all totals at 0.
                CountIncome = dataContext.AccountTable
                             .Where(accounttable =>
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day >=
                                    PeriodStartYear * 10000
                                    + PeriodStartMonth * 100
                                    + PeriodStartDay &&
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day <=
                                    PeriodEndYear * 10000
                                    + PeriodEndMonth * 100
                                    + PeriodEndDay
                                   )
                             .Select(accounttable => accounttable.Income)
                             .Count();
                // As in setThisYear, this count equals the income count; it only gates the expense
                // Sum.
                CountExpense = dataContext.AccountTable
                             .Where(accounttable =>
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day >=
                                    PeriodStartYear * 10000
                                    + PeriodStartMonth * 100
                                    + PeriodStartDay &&
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day <=
                                    PeriodEndYear * 10000
                                    + PeriodEndMonth * 100
                                    + PeriodEndDay
                                   )
                             .Select(accounttable => accounttable.Expense)
                             .Count();

                //明細リスト
                detaillist = dataContext.AccountTable
                          .Where(accounttable =>
                                 accounttable.Year * 10000
                                 + accounttable.Month * 100
                                 + accounttable.Day >=
                                 PeriodStartYear * 10000
                                 + PeriodStartMonth * 100
                                 + PeriodStartDay &&
                                 accounttable.Year * 10000
                                 + accounttable.Month * 100
                                 + accounttable.Day <=
                                 PeriodEndYear * 10000
                                 + PeriodEndMonth * 100
                                 + PeriodEndDay
                                 )
                          .OrderBy(accounttable => accounttable.Year)
                          .ThenBy(accounttable => accounttable.Month)
                          .ThenBy(accounttable => accounttable.Day)
                          .ToList();

                // The Sum runs over the same date condition as detaillist, so the totals describe
                // exactly the rows listed, which are sorted by Year, Month and Day into date
                // order.
                TotalIncome = CountIncome > 0 ?
                            dataContext.AccountTable
                            .Where(accounttable =>
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day >=
                                    PeriodStartYear * 10000
                                    + PeriodStartMonth * 100
                                    + PeriodStartDay &&
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day <=
                                    PeriodEndYear * 10000
                                    + PeriodEndMonth * 100
                                    + PeriodEndDay
                                  )
                            .Select(accounttable => accounttable.Income)
                            .Sum() : 0;

                TotalExpense = CountExpense > 0 ?
                            dataContext.AccountTable
                            .Where(accounttable =>
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day >=
                                    PeriodStartYear * 10000
                                    + PeriodStartMonth * 100
                                    + PeriodStartDay &&
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day <=
                                    PeriodEndYear * 10000
                                    + PeriodEndMonth * 100
                                    + PeriodEndDay
                                  )
                            .Select(accounttable => accounttable.Expense)
                            .Sum() : 0;
            }
            else
            {
                // Any item other than すべて adds an exact match on Item to the same date condition
                // in all five queries.
                CountIncome = dataContext.AccountTable
                             .Where(accounttable =>
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day >=
                                    PeriodStartYear * 10000
                                    + PeriodStartMonth * 100
                                    + PeriodStartDay &&
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day <=
                                    PeriodEndYear * 10000
                                    + PeriodEndMonth * 100
                                    + PeriodEndDay &&
                                    accounttable.Item == item
                                   )
                             .Select(accounttable => accounttable.Income)
                             .Count();
                CountExpense = dataContext.AccountTable
                             .Where(accounttable =>
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day >=
                                    PeriodStartYear * 10000
                                    + PeriodStartMonth * 100
                                    + PeriodStartDay &&
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day <=
                                    PeriodEndYear * 10000
                                    + PeriodEndMonth * 100
                                    + PeriodEndDay &&
                                    accounttable.Item == item
                                   )
                             .Select(accounttable => accounttable.Expense)
                             .Count();

                //明細リスト
                detaillist = dataContext.AccountTable
                          .Where(accounttable =>
                                 accounttable.Year * 10000
                                 + accounttable.Month * 100
                                 + accounttable.Day >=
                                 PeriodStartYear * 10000
                                 + PeriodStartMonth * 100
                                 + PeriodStartDay &&
                                 accounttable.Year * 10000
                                 + accounttable.Month * 100
                                 + accounttable.Day <=
                                 PeriodEndYear * 10000
                                 + PeriodEndMonth * 100
                                 + PeriodEndDay &&
                                 accounttable.Item == item
                                 )
                          .OrderBy(accounttable => accounttable.Year)
                          .ThenBy(accounttable => accounttable.Month)
                          .ThenBy(accounttable => accounttable.Day)
                          .ToList();

                TotalIncome = CountIncome > 0 ?
                            dataContext.AccountTable
                            .Where(accounttable =>
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day >=
                                    PeriodStartYear * 10000
                                    + PeriodStartMonth * 100
                                    + PeriodStartDay &&
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day <=
                                    PeriodEndYear * 10000
                                    + PeriodEndMonth * 100
                                    + PeriodEndDay &&
                                    accounttable.Item == item
                                  )
                            .Select(accounttable => accounttable.Income)
                            .Sum() : 0;

                TotalExpense = CountExpense > 0 ?
                            dataContext.AccountTable
                            .Where(accounttable =>
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day >=
                                    PeriodStartYear * 10000
                                    + PeriodStartMonth * 100
                                    + PeriodStartDay &&
                                    accounttable.Year * 10000
                                    + accounttable.Month * 100
                                    + accounttable.Day <=
                                    PeriodEndYear * 10000
                                    + PeriodEndMonth * 100
                                    + PeriodEndDay &&
                                    accounttable.Item == item
                                  )
                            .Select(accounttable => accounttable.Expense)
                            .Sum() : 0;
            }

            // The results show income, expense and their difference; 30000 income and 45000
            // expense give -15000.
            DetailTotalIncome.Text = TotalIncome.ToString();
            DetailTotalExpense.Text = TotalExpense.ToString();
            DetailSum.Text = (TotalIncome - TotalExpense).ToString();

            // The new list becomes the ListBox source along with detaillist, so a tap maps to the
            // right row.
            DetailListBox.ItemsSource = detaillist;
        }

        #endregion

        #region[アイテム別検索]

        // アイテムフィルタ
        void ItemPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changing the item filter reruns the search with the current dates.
            DetailTable();
        }

        #endregion

        #region[開始日/終了日 選択時]

        void Period_ValueChanged(object sender, DateTimeValueChangedEventArgs e)
        {
            // Shared by StartTime and EndTime; either change reruns the search with the current
            // item.
            DetailTable();
        }

        private void addBtn_Click(object sender, EventArgs e)
        {
            // Opens the Edit page without a No parameter, unlike NavigateToEdit.
            NavigationService.Navigate(new Uri("/Edit.xaml", UriKind.Relative));
        }

        #endregion

        #region[画面遷移]

        private void NavigateToEdit(int no)
        {
            // The row's No goes into the query string, for example /Edit.xaml?No=12.
            NavigationService.Navigate(new Uri("/Edit.xaml?No=" + no, UriKind.Relative));
        }

        #endregion

        #region[書き込み/修正]

        // 月単位
        private void MonthListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null check skips the second SelectionChanged raised when the selection is
            // cleared below.
            if (MonthListBox.SelectedItem != null)
            {
                // SelectedIndex addresses monthlist directly because that list is the ListBox's
                // ItemsSource.
                NavigateToEdit(monthlist[MonthListBox.SelectedIndex].No);
                // Clearing the selection lets the same row be tapped again after returning from
                // the Edit page.
                MonthListBox.SelectedItem = null;
            }
        }

        // 検索結果
        private void DetailListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null check skips the SelectionChanged raised by clearing the selection below.
            if (DetailListBox.SelectedItem != null)
            {
                // SelectedIndex addresses detaillist directly because that list is this ListBox's
                // ItemsSource.
                NavigateToEdit(detaillist[DetailListBox.SelectedIndex].No);
                DetailListBox.SelectedItem = null;
            }
        }

        #endregion
    }
}
