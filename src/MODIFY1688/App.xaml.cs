using System.Windows;
namespace MODIFY1688
{
    public partial class App : Application
    {
    }
}
