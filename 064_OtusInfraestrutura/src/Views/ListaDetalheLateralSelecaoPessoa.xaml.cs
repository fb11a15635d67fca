/*
 * Toggles a side detail panel between a wide and a narrow width. The constructor wraps Exibir in a
 * command for kbdExibir, and each call uses the button's rotation angle as the state, changing
 * width and angle together.
 */
using DevExpress.Mvvm;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Otus.Infraestrutura.Views {
    /// <summary>
    /// Interaction logic for ListaDetalheLateralSelecaoPessoa.xaml
    /// </summary>
    public partial class ListaDetalheLateralSelecaoPessoa : UserControl {
        public ListaDetalheLateralSelecaoPessoa() {
            InitializeComponent();

            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;

            btnDetalhes.DataContext = this;

        }

        public void Exibir() {
            var transform = btnDetalhes.RenderTransform as RotateTransform;
            if (transform == null) {
                return;
            }

            // Angle 0 means narrow, so widen to 500 and rotate 180; otherwise shrink to 35 and
            // reset to 0.
            if (Math.Abs(transform.Angle) <= 0) {
                DetalheLateral.Width = 500;
                transform.Angle += 180;

            } else {
                DetalheLateral.Width = 35;
                transform.Angle = 0;
            }
        }

        public ICommand ExibirCommand {
            get;
            set;
        }
    }
}
