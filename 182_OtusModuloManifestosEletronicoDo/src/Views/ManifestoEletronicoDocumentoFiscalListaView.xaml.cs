/*
 * Toggles a side detail panel between a collapsed width of 35 and an expanded width of 500. A
 * DelegateCommand wraps Exibir, with PodeExibir as its can-execute check, and PodeExibir also
 * hides the toggle button and collapses the panel while the result list is empty.
 */
using DevExpress.Mvvm;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Views
{
    public partial class ManifestoEletronicoDocumentoFiscalListaView : UserControl
    {
        public ManifestoEletronicoDocumentoFiscalListaView()
        {
            InitializeComponent();
            ExibirCommand = new DelegateCommand(Exibir, PodeExibir);
            kbdExibir.Command = ExibirCommand;
            // Bindings on the button then resolve against this control, which exposes
            // ExibirCommand.
            btnDetalhes.DataContext = this;
        }
        private bool PodeExibir()
        {
            btnDetalhes.Visibility = lstResultadosPesquisa.HasItems ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;

            // An empty list, or a panel narrower than 500, is forced back to 35; for example, an
            // empty list at width 500 drops to 35.
            if (!lstResultadosPesquisa.HasItems || !(DetalheLateral.Width >= 500))
            {
                DetalheLateral.Width = 35;
            }

            return lstResultadosPesquisa.HasItems;
        }

        public void Exibir()
        {
            var rt = btnDetalhes.RenderTransform as RotateTransform;
            if (rt == null)
                return;

            // The button's rotation holds the state: an angle of 0 expands the panel and flips the
            // button 180 degrees, and any other angle collapses it and resets the angle to 0.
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
