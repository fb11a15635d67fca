/*
 * Tab that shows the terminal list editor under the title TERMINAIS.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.ViewModels.Paineis
{
    public class TerminaisAbaViewModel : AbaViewModelBase
    {
        public TerminaisAbaViewModel(TerminaisViewModel terminaisViewModel) : base("TERMINAIS", "Marca, IP e periféricos", terminaisViewModel)
        {
        }
    }
}
