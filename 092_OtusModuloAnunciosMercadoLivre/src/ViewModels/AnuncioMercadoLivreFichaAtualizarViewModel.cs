/*
 * Form view model for updating an ad, with all behaviour inherited from FichaBaseAtualizar and
 * typed to AnuncioDto, AnuncioMercadoLivreViewModel and IAnuncioMercadoLivreModuleService.
 */
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreFichaAtualizarViewModel : FichaBaseAtualizar<AnuncioDto, AnuncioMercadoLivreViewModel, IAnuncioMercadoLivreModuleService>
    {
        public AnuncioMercadoLivreFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
