/*
 * Form view model for adding an ad, with all behaviour inherited from FichaBaseAdicionar and typed
 * to AnuncioDto, AnuncioMercadoLivreViewModel and IAnuncioMercadoLivreModuleService.
 */
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreFichaAdicionarViewModel : FichaBaseAdicionar<AnuncioDto, AnuncioMercadoLivreViewModel, IAnuncioMercadoLivreModuleService>
    {
        public AnuncioMercadoLivreFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
