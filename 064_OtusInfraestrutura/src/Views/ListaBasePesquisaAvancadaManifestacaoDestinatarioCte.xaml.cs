/*
 * Expands or shrinks the DetalheLateral panel (500 or 35 wide) and turns the details button to
 * match. The constructor routes kbdExibir through a DelegateCommand that calls Exibir.
 */
using DevExpress.Mvvm;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Otus.Infraestrutura.Views
{
    public partial class ListaBasePesquisaAvancadaManifestacaoDestinatarioCte : UserControl
    {
        public ListaBasePesquisaAvancadaManifestacaoDestinatarioCte()
        {
            InitializeComponent();

            ExibirCommand = new DelegateCommand(Exibir);
            this.kbdExibir.Command = ExibirCommand;

            btnDetalhes.DataContext = this;
        }

        public void Exibir()
        {
            // If the button's RenderTransform is not a RotateTransform, Exibir returns early and
            // neither the width nor the angle changes.
            var rotate = (this.btnDetalhes.RenderTransform as System.Windows.Media.RotateTransform);

            if (rotate == null)
                return;

            // For example, an angle of 0 gives width 500 and angle 180. The next call finds 180
            // and returns the panel to 35 and 0.
            if (Math.Abs(rotate.Angle) <= 0)
            {
                this.DetalheLateral.Width = 500;
                rotate.Angle += 180;
            }
            else
            {
                this.DetalheLateral.Width = 35;
                rotate.Angle = 0;
            }
        }

        public ICommand ExibirCommand { get; set; }
    }
}
