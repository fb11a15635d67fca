/*
 * Code-behind for a list with a collapsible side detail panel. After InitializeComponent creates
 * the named elements, the constructor attaches ExibirCommand to kbdExibir. Each Exibir call then
 * flips DetalheLateral between 35 and 500 wide, using the angle of btnDetalhes's RotateTransform
 * as the only record of which state the panel is in.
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
    /// Lógica interna para ListaBasePesquisaAvancadaPagarReceber.xaml
    /// </summary>
    public partial class ListaBasePesquisaAvancadaPagarReceber
    {
        public ListaBasePesquisaAvancadaPagarReceber()
        {
            InitializeComponent();

            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;

            btnDetalhes.DataContext = this;
        }

        public void Exibir()
        {
            var transformer = btnDetalhes.RenderTransform as RotateTransform;
            if (transformer == null)
                return;

            // An angle of 0 means collapsed, so the panel expands to 500 and the button turns to
            // 180. Any other angle collapses it back to 35 and 0.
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
