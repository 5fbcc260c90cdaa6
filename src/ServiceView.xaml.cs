/*
 * User control whose data context is the Service passed to SetDataContext, which the main window
 * calls right after opening the host.
 */
using System.Windows.Controls;

namespace MazeServer
{
    public partial class ServiceView : UserControl
    {
        public ServiceView()
        {
            InitializeComponent();
        }

        public void SetDataContext(Service service)
        {
            DataContext = service;
        }
    }
}
