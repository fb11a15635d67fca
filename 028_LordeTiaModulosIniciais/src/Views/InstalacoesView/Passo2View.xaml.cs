using System.Windows.Controls;

namespace LordeTia.Modulos.Iniciais.Views.InstalacoesView
{
    /// <summary>
    /// Interaction logic for Passo2View.xaml
    /// </summary>
    public partial class Passo2View : UserControl
    {
        /// <summary>
        /// The acceptance check box is declared in XAML; this class only loads it.
        /// </summary>
        public Passo2View()
        {
            InitializeComponent();
        }
    }
}
