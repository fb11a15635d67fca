/*
 * Code-behind for the account movement list. It opens and closes a side detail panel and stores
 * that state in the rotation angle of the details button.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;

namespace Otus.Modulo.MovimentosConta.Views
{
    /// <summary>
    /// Interaction logic for MovimentoContaListaView.xaml
    /// </summary>
    public partial class MovimentoContaListaView
    {
        public MovimentoContaListaView()
        {
            InitializeComponent();
            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;
            // The button's DataContext is the view itself, so its bindings resolve against members
            // such as ExibirCommand.
            BtnDetalhes.DataContext = this;
        }


        public void Exibir()
        {
            // If the button has no RotateTransform, the toggle does nothing.
            if (!(BtnDetalhes.RenderTransform is RotateTransform rotacao))
            {
                return;
            }

            // Any non-zero angle counts as open. For example, at 180 the panel shrinks to 35 and
            // the angle resets to 0, and at 0 it widens to 350 and the angle becomes 180.
            if (Math.Abs(rotacao.Angle) > 0)
            {
                DetalheLateral.Width = 35;
                rotacao.Angle = 0;
            }
            else
            {
                DetalheLateral.Width = 350;
                rotacao.Angle += 180;
            }
        }

        public ICommand ExibirCommand { get; set; }
    }
}
