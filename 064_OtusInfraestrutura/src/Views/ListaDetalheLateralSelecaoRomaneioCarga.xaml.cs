/*
 * Code-behind for a selection list with a side detail panel that Exibir opens and closes. The
 * panel's state lives only in the angle of btnDetalhes's RotateTransform, so setting that angle
 * elsewhere changes which way the next toggle goes.
 */
namespace Otus.Infraestrutura.Views
{
    using System;
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using DevExpress.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Style.ListViews;

    /// <summary>
    /// Lógica interna para ListaDetalheLateralSelecaoRomaneioCarga.xaml
    /// </summary>
    public partial class ListaDetalheLateralSelecaoRomaneioCarga
    {
        public ListaDetalheLateralSelecaoRomaneioCarga()
        {
            InitializeComponent();

            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;

            // Bindings on the button then resolve against this view's properties rather than the
            // inherited data context.
            btnDetalhes.DataContext = this;
        }

        public void Exibir()
        {
            var transformer = btnDetalhes.RenderTransform as RotateTransform;
            if (transformer == null)
                return;

            if (Math.Abs(transformer.Angle) <= 0)
                {
                    DetalheLateral.Width = 500;
                    transformer.Angle += 180;
                }
                else
                {
                    DetalheLateral.Width = 35;
                    transformer.Angle = 0;
                }
        }

        public ICommand ExibirCommand { get; set; }
    }
}
