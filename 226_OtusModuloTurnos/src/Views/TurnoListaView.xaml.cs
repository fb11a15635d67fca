/*
 * Shift list view whose details button and keyboard binding both run Exibir, which opens or
 * collapses the side detail panel and turns the button's arrow to match.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm;

namespace Otus.Modulo.Turnos.Views
{
    public partial class TurnoListaView : UserControl
    {
        public TurnoListaView()
        {
            InitializeComponent();

            ExibirCommand = new DelegateCommand(Exibir);
            kbdExibir.Command = ExibirCommand;
            // The button's bindings resolve against this view, where ExibirCommand is defined.
            btnDetalhes.DataContext = this;
        }

        public void Exibir()
        {
            var transform = btnDetalhes.RenderTransform as RotateTransform;

            // Without a RotateTransform on the button, the panel width also stays unchanged.
            if (transform == null)
                return;
            
            // The angle counts as closed only at zero: at 0 the panel widens to 500 and the angle
            // becomes 180, and at 180 it narrows to 35 and returns to 0.
            if (Math.Abs(transform.Angle) <= 0)
            {
                DetalheLateral.Width = Convert.ToDouble(500);
                transform.Angle += Convert.ToDouble(180);
            }
            else
            {
                DetalheLateral.Width = Convert.ToDouble(35);
                transform.Angle = Convert.ToDouble(0);
            }
        }

        public ICommand ExibirCommand { get; set; }
    }
}
