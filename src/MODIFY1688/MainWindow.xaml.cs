using System.Windows;
using MODIFY1688.ViewModels;
using MvvmLight;
namespace MODIFY1688
{
    public partial class MainWindow : Window, IViewInteractive<MainViewModel>
    {
        public MainWindow()
        {
            InitializeComponent();
            DefaultViewModel = MainViewModel.DefaultViewModel;
            DefaultViewModel.DefaultView = this;
        }

        public MainViewModel DefaultViewModel { get; set; }
    }
}
