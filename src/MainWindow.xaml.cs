/*
 * Main window that, once loaded, creates the maze service, opens the HTTP host for it and gives
 * the same instance to the service view.
 */
using System.Windows;

namespace MazeServer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private Service service;
        private RESTServer restServer;

        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            StartServer();
        }

        public void StartServer()
        {
            service = new Service();
            restServer = new RESTServer();
            // The host and the view get one shared Service object, so requests and the view act on
            // the same state.
            restServer.OpenHost(service);
            this.serviceView.SetDataContext(service);
        }
    }
}
