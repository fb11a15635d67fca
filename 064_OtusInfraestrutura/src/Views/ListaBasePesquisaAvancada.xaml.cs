/*
 * Toggles the DetalheLateral side panel between widths 35 and 500, using btnDetalhes' rotation
 * angle as the open flag (0 collapsed, 180 expanded). The constructor exposes the toggle as
 * ExibirCommand and assigns it to kbdExibir.
 */
using DevExpress.Mvvm;
using System.Windows.Controls;
using System.Windows.Input;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interaction logic for ListaBasePesquisaAvancada.xaml
    /// </summary>
    public partial class ListaBasePesquisaAvancada : UserControl
    {
        public ListaBasePesquisaAvancada()
        {
            InitializeComponent();

            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;
            // Makes this control the binding source for btnDetalhes.
            btnDetalhes.DataContext = this;
        }

        public void Exibir()
        {
            var transf = btnDetalhes.RenderTransform as System.Windows.Media.RotateTransform;
            if (transf == null) return;

            // Any nonzero angle, positive or negative, counts as expanded and is reset to 0.
            if (System.Math.Abs(transf.Angle) > 0)
            {
                DetalheLateral.Width = 35;
                transf.Angle = 0;
            }
            else
            {
                DetalheLateral.Width = 500;
                transf.Angle += 180;
            }
        }


        public ICommand ExibirCommand { get; set; }
    }
}
