/*
 * Expands and collapses a side detail panel, using the rotation angle of btnDetalhes as the only
 * record of the panel's current state. The constructor wraps Exibir in a command and assigns it to
 * kbdExibir.
 */
using DevExpress.Mvvm;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Otus.Infraestrutura.Views {
    
    public partial class ListaBasePesquisaAvancadaGestaoContrato : UserControl {
        
        public ListaBasePesquisaAvancadaGestaoContrato() {
            InitializeComponent();
            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;

            // Setting the button's DataContext to this control lets bindings inside btnDetalhes
            // resolve against this control's public properties.
            btnDetalhes.DataContext = this;
        }

        public void Exibir()
        {
            RotateTransform transform = btnDetalhes.RenderTransform as RotateTransform;

            if (transform == null)
            {
                return;
            }

            // An angle of 0 means collapsed, so the panel widens to 500 and the button turns to
            // 180. Any other angle collapses the panel to 35 and resets the angle to 0, so
            // repeated calls alternate.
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
