/*
 * A side panel opens and closes through Exibir, which kbdExibir triggers through ExibirCommand.
 * The state is never stored separately; it is read back from how far btnDetalhes is rotated.
 */
using DevExpress.Mvvm;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Otus.Infraestrutura.Views {
    
    public partial class ListaBasePesquisaAvancadaOrdemProducao : UserControl {
        
        public ListaBasePesquisaAvancadaOrdemProducao() {
            InitializeComponent();
            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;

            btnDetalhes.DataContext = this;
        }

        public void Exibir()
        {
            RotateTransform transform = btnDetalhes.RenderTransform as RotateTransform;

            // If the button's RenderTransform is not a RotateTransform, the call returns without
            // changing the panel width.
            if (transform == null)
            {
                return;
            }

            // Trace: at 0 the panel becomes 500 wide and the angle becomes 180. The next call sees
            // 180, sets the width to 35 and the angle to 0.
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
