namespace Siemens.MelveTra.GC.PresentationLogic.UserControls
{
    /// <summary>
    /// Interaction logic for UsersPage.xaml
    /// </summary>
    public partial class UsersPage
    {
        public UsersPage()
        {
            // Loads the markup declared in UsersPage.xaml for this page.
            InitializeComponent();
        }
    }
}
