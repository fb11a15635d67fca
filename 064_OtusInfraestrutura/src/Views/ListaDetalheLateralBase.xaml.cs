/*
 * Code-behind for a side detail panel that switches between expanded and collapsed widths. The
 * constructor hands ExibirCommand to kbdExibir and makes the control the button's data context.
 * Exibir uses the button's rotation as the record of its state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;

namespace Otus.Infraestrutura.Views
{
    public partial class ListaDetalheLateralBase : UserControl
    {
        public ListaDetalheLateralBase()
        {
            InitializeComponent();
            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;
            btnDetalhes.DataContext = this;
        }
        public void Exibir()
        {
            var angnulo = btnDetalhes.RenderTransform as RotateTransform;

            // Without a RotateTransform there is no state to read, so nothing changes.
            if (angnulo == null)
                return;

            // A zero angle means collapsed, so widen to 500 and turn the button 180 degrees. Any
            // other angle collapses the panel to 35 and resets it.
            if (Math.Abs(angnulo.Angle) <= 0)
            {
                DetalheLateral.Width = 500;
                angnulo.Angle = angnulo.Angle + 180;
            }
            else
            {
                DetalheLateral.Width = 35;
                angnulo.Angle = 0;
            }



        }
        public ICommand ExibirCommand { get; set; }
    }
}
