/*
 * Toggles a side detail panel between 500 and 35 in width, keeping btnDetalhes rotated to match.
 * Exibir is reachable as a command from kbdExibir, and the button's angle is the only state it
 * consults.
 */
using DevExpress.Mvvm;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Otus.Infraestrutura.Views {
    
    public partial class ListaOrdensProducaoView : UserControl {
        
        public ListaOrdensProducaoView() {
            InitializeComponent();
            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;

            // With the button's DataContext set to this control, bindings on btnDetalhes resolve
            // against this control's public properties.
            btnDetalhes.DataContext = this;
        }

        public void Exibir()
        {
            RotateTransform transform = btnDetalhes.RenderTransform as RotateTransform;

            if (transform == null)
            {
                return;
            }

            // Math.Abs(angle) <= 0 holds only for an angle of exactly 0, which is treated as
            // collapsed. Every other angle is treated as expanded.
            if (Math.Abs(transform.Angle) <= 0)
            {
                DetalheLateral.Width = 500;
                transform.Angle += 180;
            }
            else
            {
                DetalheLateral.Width = 35;
                transform.Angle = 0;
            }
        }
        
        public ICommand ExibirCommand { get; set; }
    }
}
