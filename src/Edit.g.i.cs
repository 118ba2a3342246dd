#pragma warning disable 1591

namespace HouseholdBook {
    
    
    /// <summary>
    /// Edit
    /// </summary>
    public partial class Edit : Microsoft.Phone.Controls.PhoneApplicationPage {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.StackPanel TitlePanel;
        
        internal System.Windows.Controls.TextBlock ApplicationTitle;
        
        internal System.Windows.Controls.Grid ContentPanel;
        
        internal Microsoft.Phone.Controls.DatePicker Date;
        
        internal System.Windows.Controls.TextBox Name;
        
        internal System.Windows.Controls.RadioButton Income;
        
        internal System.Windows.Controls.RadioButton Expense;
        
        internal System.Windows.Controls.TextBox Amount;
        
        internal System.Windows.Controls.TextBox Item;
        
        internal Microsoft.Phone.Shell.ApplicationBarIconButton saveBtn;
        
        internal Microsoft.Phone.Shell.ApplicationBarIconButton deleteBtn;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/HouseholdBook;component/Edit.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.TitlePanel = ((System.Windows.Controls.StackPanel)(this.FindName("TitlePanel")));
            this.ApplicationTitle = ((System.Windows.Controls.TextBlock)(this.FindName("ApplicationTitle")));
            this.ContentPanel = ((System.Windows.Controls.Grid)(this.FindName("ContentPanel")));
            this.Date = ((Microsoft.Phone.Controls.DatePicker)(this.FindName("Date")));
            this.Name = ((System.Windows.Controls.TextBox)(this.FindName("Name")));
            this.Income = ((System.Windows.Controls.RadioButton)(this.FindName("Income")));
            this.Expense = ((System.Windows.Controls.RadioButton)(this.FindName("Expense")));
            this.Amount = ((System.Windows.Controls.TextBox)(this.FindName("Amount")));
            this.Item = ((System.Windows.Controls.TextBox)(this.FindName("Item")));
            this.saveBtn = ((Microsoft.Phone.Shell.ApplicationBarIconButton)(this.FindName("saveBtn")));
            this.deleteBtn = ((Microsoft.Phone.Shell.ApplicationBarIconButton)(this.FindName("deleteBtn")));
        }
    }
}

#pragma warning restore 1591
