using System.Windows;

namespace MelriRa.Other.PostoService.Shell
{
    public partial class App : Application
    {
    }
}
