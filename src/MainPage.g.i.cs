#pragma warning disable 1591

namespace HouseholdBook {
    
    
    /// <summary>
    /// MainPage
    /// </summary>
    public partial class MainPage : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.ListBox MonthListBox;
        
        internal System.Windows.Controls.TextBlock MonthSum;
        
        internal System.Windows.Controls.TextBlock MonthTotalIncome;
        
        internal System.Windows.Controls.TextBlock MonthTotalExpense;
        
        internal System.Windows.Controls.TextBlock AprilIncome;
        
        internal System.Windows.Controls.TextBlock AprilExpense;
        
        internal System.Windows.Controls.TextBlock MayIncome;
        
        internal System.Windows.Controls.TextBlock MayExpense;
        
        internal System.Windows.Controls.TextBlock JuneIncome;
        
        internal System.Windows.Controls.TextBlock JuneExpense;
        
        internal System.Windows.Controls.TextBlock JulyIncome;
        
        internal System.Windows.Controls.TextBlock JulyExpense;
        
        internal System.Windows.Controls.TextBlock AugustIncome;
        
        internal System.Windows.Controls.TextBlock AugustExpense;
        
        internal System.Windows.Controls.TextBlock SeptemberIncome;
        
        internal System.Windows.Controls.TextBlock SeptemberExpense;
        
        internal System.Windows.Controls.TextBlock OctoberIncome;
        
        internal System.Windows.Controls.TextBlock OctoberExpense;
        
        internal System.Windows.Controls.TextBlock NovemberIncome;
        
        internal System.Windows.Controls.TextBlock NovemberExpense;
        
        internal System.Windows.Controls.TextBlock DecemberIncome;
        
        internal System.Windows.Controls.TextBlock DecemberExpense;
        
        internal System.Windows.Controls.TextBlock JanuaryIncome;
        
        internal System.Windows.Controls.TextBlock JanuaryExpense;
        
        internal System.Windows.Controls.TextBlock FebruaryIncome;
        
        internal System.Windows.Controls.TextBlock FebruaryExpense;
        
        internal System.Windows.Controls.TextBlock MarchIncome;
        
        internal System.Windows.Controls.TextBlock MarchExpense;
        
        internal System.Windows.Controls.TextBlock YearTotalIncome;
        
        internal System.Windows.Controls.TextBlock YearTotalExpense;
        
        internal System.Windows.Controls.TextBlock NendoSum;
        
        internal Microsoft.Phone.Controls.DatePicker StartTime;
        
        internal Microsoft.Phone.Controls.DatePicker EndTime;
        
        internal Microsoft.Phone.Controls.ListPicker ItemPicker;
        
        internal System.Windows.Controls.ListBox DetailListBox;
        
        internal System.Windows.Controls.TextBlock DetailSum;
        
        internal System.Windows.Controls.TextBlock DetailTotalIncome;
        
        internal System.Windows.Controls.TextBlock DetailTotalExpense;
        
        internal System.Windows.Controls.ListBox ItemSelectList;
        
        internal Microsoft.Phone.Shell.ApplicationBarIconButton addBtn;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/HouseholdBook;component/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.MonthListBox = ((System.Windows.Controls.ListBox)(this.FindName("MonthListBox")));
            this.MonthSum = ((System.Windows.Controls.TextBlock)(this.FindName("MonthSum")));
            this.MonthTotalIncome = ((System.Windows.Controls.TextBlock)(this.FindName("MonthTotalIncome")));
            this.MonthTotalExpense = ((System.Windows.Controls.TextBlock)(this.FindName("MonthTotalExpense")));
            this.AprilIncome = ((System.Windows.Controls.TextBlock)(this.FindName("AprilIncome")));
            this.AprilExpense = ((System.Windows.Controls.TextBlock)(this.FindName("AprilExpense")));
            this.MayIncome = ((System.Windows.Controls.TextBlock)(this.FindName("MayIncome")));
            this.MayExpense = ((System.Windows.Controls.TextBlock)(this.FindName("MayExpense")));
            this.JuneIncome = ((System.Windows.Controls.TextBlock)(this.FindName("JuneIncome")));
            this.JuneExpense = ((System.Windows.Controls.TextBlock)(this.FindName("JuneExpense")));
            this.JulyIncome = ((System.Windows.Controls.TextBlock)(this.FindName("JulyIncome")));
            this.JulyExpense = ((System.Windows.Controls.TextBlock)(this.FindName("JulyExpense")));
            this.AugustIncome = ((System.Windows.Controls.TextBlock)(this.FindName("AugustIncome")));
            this.AugustExpense = ((System.Windows.Controls.TextBlock)(this.FindName("AugustExpense")));
            this.SeptemberIncome = ((System.Windows.Controls.TextBlock)(this.FindName("SeptemberIncome")));
            this.SeptemberExpense = ((System.Windows.Controls.TextBlock)(this.FindName("SeptemberExpense")));
            this.OctoberIncome = ((System.Windows.Controls.TextBlock)(this.FindName("OctoberIncome")));
            this.OctoberExpense = ((System.Windows.Controls.TextBlock)(this.FindName("OctoberExpense")));
            this.NovemberIncome = ((System.Windows.Controls.TextBlock)(this.FindName("NovemberIncome")));
            this.NovemberExpense = ((System.Windows.Controls.TextBlock)(this.FindName("NovemberExpense")));
            this.DecemberIncome = ((System.Windows.Controls.TextBlock)(this.FindName("DecemberIncome")));
            this.DecemberExpense = ((System.Windows.Controls.TextBlock)(this.FindName("DecemberExpense")));
            this.JanuaryIncome = ((System.Windows.Controls.TextBlock)(this.FindName("JanuaryIncome")));
            this.JanuaryExpense = ((System.Windows.Controls.TextBlock)(this.FindName("JanuaryExpense")));
            this.FebruaryIncome = ((System.Windows.Controls.TextBlock)(this.FindName("FebruaryIncome")));
            this.FebruaryExpense = ((System.Windows.Controls.TextBlock)(this.FindName("FebruaryExpense")));
            this.MarchIncome = ((System.Windows.Controls.TextBlock)(this.FindName("MarchIncome")));
            this.MarchExpense = ((System.Windows.Controls.TextBlock)(this.FindName("MarchExpense")));
            this.YearTotalIncome = ((System.Windows.Controls.TextBlock)(this.FindName("YearTotalIncome")));
            this.YearTotalExpense = ((System.Windows.Controls.TextBlock)(this.FindName("YearTotalExpense")));
            this.NendoSum = ((System.Windows.Controls.TextBlock)(this.FindName("NendoSum")));
            this.StartTime = ((Microsoft.Phone.Controls.DatePicker)(this.FindName("StartTime")));
            this.EndTime = ((Microsoft.Phone.Controls.DatePicker)(this.FindName("EndTime")));
            this.ItemPicker = ((Microsoft.Phone.Controls.ListPicker)(this.FindName("ItemPicker")));
            this.DetailListBox = ((System.Windows.Controls.ListBox)(this.FindName("DetailListBox")));
            this.DetailSum = ((System.Windows.Controls.TextBlock)(this.FindName("DetailSum")));
            this.DetailTotalIncome = ((System.Windows.Controls.TextBlock)(this.FindName("DetailTotalIncome")));
            this.DetailTotalExpense = ((System.Windows.Controls.TextBlock)(this.FindName("DetailTotalExpense")));
            this.ItemSelectList = ((System.Windows.Controls.ListBox)(this.FindName("ItemSelectList")));
            this.addBtn = ((Microsoft.Phone.Shell.ApplicationBarIconButton)(this.FindName("addBtn")));
        }
    }
}

#pragma warning restore 1591
