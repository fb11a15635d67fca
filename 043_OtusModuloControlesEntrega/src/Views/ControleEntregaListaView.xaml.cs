/*
 * Code-behind for the list view, with a collapsible side detail panel. The Exibir command is
 * attached to a key binding and used by the details button. It widens the panel and turns the
 * button, or collapses the panel and resets the button.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;

namespace Otus.Modulo.ControlesEntrega.Views
{
    /// <summary>
    /// Interaction logic for ControleEntregaListaView.xaml
    /// </summary>
    public partial class ControleEntregaListaView
    {
        public ControleEntregaListaView()
        {
            InitializeComponent();
            this.ExibirCommand = new DelegateCommand(this.Exibir);
            kbdExibir.Command = this.ExibirCommand;
            // Setting the button's DataContext to the view lets bindings on the button reach this
            // view's properties, such as ExibirCommand.
            btnDetalhes.DataContext = this;
        }

        public void Exibir()
        {
            // Does nothing when the button has no RotateTransform.
            var transform = this.btnDetalhes.RenderTransform as System.Windows.Media.RotateTransform;
            if (transform == null)
            {
                return;
            }

            // An angle of 0 means collapsed: 0 becomes 180 with width 500, and any other angle
            // goes back to 0 with width 35.
            if (Math.Abs(transform.Angle) <= 0)
            {
                this.DetalheLateral.Width = 500;
                transform.Angle = transform.Angle + 180;
            }
            else
            {
                this.DetalheLateral.Width = 35;
                transform.Angle = 0;
            }
        }
        public ICommand ExibirCommand { get; set; }
    }
}
