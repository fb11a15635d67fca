/*
 * Toggles a side detail panel next to a result list through ExibirCommand, which is assigned to
 * kbdExibir; the rotation angle of btnDetalhes records whether the panel is open (500 wide) or
 * collapsed (35 wide).
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.Views
{
    /// <summary>
    /// Interação lógica para ListaMovimentacao.xaml
    /// </summary>
    public partial class ListaMovimentacao : UserControl
    {
        public ListaMovimentacao()
        {
            InitializeComponent();

            ExibirCommand = new DelegateCommand(Exibir, PodeExibir);

            kbdExibir.Command = ExibirCommand;

            btnDetalhes.DataContext = this;
        }

        /// <summary>
        /// Besides enabling the command only when the list has items, hides the button when the
        /// list is empty and collapses the panel when the list is empty or the panel is narrower
        /// than 500.
        /// </summary>
        bool PodeExibir()
        {
            btnDetalhes.Visibility = lstResultadosPesquisa.HasItems ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;

            if (!lstResultadosPesquisa.HasItems || !(DetalheLateral.Width >= 500))
                DetalheLateral.Width = 35;

            return lstResultadosPesquisa.HasItems;
        }

        public void Exibir()
        {
            RotateTransform rt = btnDetalhes.RenderTransform as RotateTransform;

            if (rt == null) return;

            // Angle 0 means collapsed, so open the panel and turn the button 180 degrees; any
            // other angle collapses the panel and resets it.
            if (Math.Abs(rt.Angle) <= 0)
            {
                DetalheLateral.Width = 500;
                rt.Angle += 180;
            }
            else
            {
                DetalheLateral.Width = 35;
                rt.Angle = 0;
            }
        }

        public ICommand ExibirCommand { get; set; }
    }
}
