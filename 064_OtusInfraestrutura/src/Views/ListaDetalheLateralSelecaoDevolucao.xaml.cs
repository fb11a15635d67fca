/*
 * Toggles a side detail panel open and closed, using the rotation angle of the details button as
 * the toggle state. Exibir also runs from a keyboard binding through ExibirCommand.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Mvvm;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interaction logic for ListaDetalheLateralSelecaoDevolucao.xaml
    /// </summary>
    public partial class ListaDetalheLateralSelecaoDevolucao : UserControl
    {
        public ListaDetalheLateralSelecaoDevolucao()
        {
            InitializeComponent();

            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;

            // With the button's DataContext set to this control, its XAML bindings can reach
            // ExibirCommand.
            btnDetalhes.DataContext = this;
        }

        public void Exibir()
        {
            var rtf = btnDetalhes.RenderTransform as RotateTransform;

            if (rtf == null)
                return;

            // Angle 0 means collapsed, so the panel widens to 500 and the arrow turns to 180. Any
            // other angle, such as 180, collapses the panel back to 35 and resets the arrow to 0.
            if (Math.Abs(rtf.Angle) <= 0)
            {
                DetalheLateral.Width = 500;
                rtf.Angle += 180;
            }
            else
            {
                DetalheLateral.Width = 35;
                rtf.Angle = 0;
            }
        }

        public System.Windows.Input.ICommand ExibirCommand { get; set; }
    }
}
