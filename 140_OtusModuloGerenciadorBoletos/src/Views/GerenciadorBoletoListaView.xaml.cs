/*
 * Code-behind for the boleto list view that expands and collapses a side detail panel through
 * ExibirCommand. The command is attached to a key binding and reachable from the details button.
 * The button's rotation records whether the panel is open.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dialog;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Constants;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Events;
using Otus.Infraestrutura.ViewModels;
using Prism.Events;

namespace Otus.Modulo.GerenciadorBoletos.Views
{
    /// <summary>
    /// Interação lógica para GerenciadorBoletoListaView.xaml
    /// </summary>
    public partial class GerenciadorBoletoListaView
    {
        public GerenciadorBoletoListaView()
        {
            InitializeComponent();
            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;
            // Setting the details button's data context to the view lets its bindings reach
            // ExibirCommand.
            BtnDetalhes.DataContext = this;
        }

        /// <summary>
        /// The rotation angle doubles as the panel state: at 0 the panel widens to 500 and the
        /// angle becomes 180, otherwise the panel shrinks to 35 and the angle returns to 0. Without
        /// a RotateTransform the call does nothing.
        /// </summary>
        public void Exibir()
        {
            var transform = BtnDetalhes.RenderTransform as RotateTransform;
            if (transform == null)
                return;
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
