/*
 * Toggles a side detail panel for a selection list. ExibirCommand wraps Exibir and is handed to
 * kbdExibir only once, in the constructor, so reassigning the property later does not change what
 * kbdExibir runs.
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
    /// Lógica interna para ListaDetalheLateralSelecao.xaml
    /// </summary>
    public partial class ListaDetalheLateralSelecao
    {
        public ListaDetalheLateralSelecao()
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

            // Starting at 0°, one call gives width 500 and 180°, and the next gives width 35 and
            // 0°. If the button's transform is not a RotateTransform, nothing changes.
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
