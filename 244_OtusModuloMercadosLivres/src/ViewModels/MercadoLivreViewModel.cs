/*
 * Exposes the shared Seletor from the singleton service and selects PainelValidarToken each time
 * this view model is constructed, so the flow starts from token validation.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.MercadosLivres.Services;
using Otus.Modulo.MercadosLivres.ViewModels.Paineis;

namespace Otus.Modulo.MercadosLivres.ViewModels
{
    public class MercadoLivreViewModel : NavigationBase
    {
        public MercadoLivreViewModel( ModoFuncionamentoMercadoLivreService modoFuncionamento) : base(string.Empty)
        {
            Seletor = modoFuncionamento.Seletor;
            // The validation panel decides whether to move on to the user panel or ask for a
            // login.
            Seletor.Selecionar<PainelValidarToken>();

        }

        public Seletor<IPainel> Seletor { get; set; }
    }
}
