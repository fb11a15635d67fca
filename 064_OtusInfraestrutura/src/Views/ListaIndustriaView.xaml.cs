/*
 * Code-behind for a list with the same collapsible side panel as the other list views: Exibir
 * widens DetalheLateral to 500 while the details button is turned 180°, and narrows it to 35 at
 * 0°.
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
    /// Lógica interna para ListaIndustriaView.xaml
    /// </summary>
    public partial class ListaIndustriaView
    {
        public ListaIndustriaView()
        {
            InitializeComponent();

            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;

            btnDetalhes.DataContext = this;
        }

        public void Exibir()
        {
            // Without a RotateTransform on btnDetalhes there is no state to read, so the call does
            // nothing.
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
                    // Any non-zero angle, including one such as 90 set elsewhere, is treated as
                    // expanded and reset to exactly 0.
                    DetalheLateral.Width = 35;
                    transformer.Angle = 0;
                }
        }

        public ICommand ExibirCommand { get; set; }
    }
}
