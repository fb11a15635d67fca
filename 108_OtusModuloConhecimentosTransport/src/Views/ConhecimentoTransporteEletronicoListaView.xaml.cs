/*
 * Code-behind for a list screen with a side panel that is either collapsed to width 35 or opened
 * to width 500. The constructor attaches ExibirCommand to a key binding. Its can-execute check,
 * PodeExibir, also hides the details button and collapses the panel when the result list has no
 * items. Exibir toggles the panel width and turns the button by 180 degrees.
 */
using DevExpress.Mvvm;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.Views
{
    /// <summary>
    /// Interaction logic for ConhecimentoTransporteEletronicoListaView.xaml
    /// </summary>
    public partial class ConhecimentoTransporteEletronicoListaView
    {
        #region CONSTRUTOR


        public ConhecimentoTransporteEletronicoListaView()
        {
            InitializeComponent();

            ExibirCommand = new DelegateCommand(Exibir, PodeExibir);
            kbdExibir.Command = ExibirCommand;

            // Makes the button's bindings resolve against this view's own properties.
            btnDetalhes.DataContext = this;

        }
        #endregion


        #region MÉTODOS

        private bool PodeExibir()
        {
            btnDetalhes.Visibility = lstResultadosPesquisa.HasItems ? Visibility.Visible : Visibility.Hidden;

            // Collapses the panel when the list is empty or the panel is narrower than 500; a
            // panel that is open at 500 stays open while items exist.
            if (!lstResultadosPesquisa.HasItems || !(DetalheLateral.Width >= 500))
            {
                DetalheLateral.Width = 35;
            }

            return lstResultadosPesquisa.HasItems;
        }

        public void Exibir()
        {
            var rotation = btnDetalhes.RenderTransform as RotateTransform;

            if (rotation == null) return;

            // An angle of exactly 0 means closed. For example, at angle 0 the width becomes 500
            // and the angle 180; at any other angle the width becomes 35 and the angle resets to
            // 0.
            if (Math.Abs(rotation.Angle) <= 0)
            {
                DetalheLateral.Width = 500;

                rotation.Angle += 180;
            }
            else
            {
                DetalheLateral.Width = 35;

                rotation.Angle = 0;
            }
        }

        public ICommand ExibirCommand { get; set; }

        #endregion
    }
}
