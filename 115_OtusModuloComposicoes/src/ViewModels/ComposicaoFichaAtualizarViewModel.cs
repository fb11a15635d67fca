/*
 * Edit-form view model for a composition; all behaviour comes from FichaBaseAtualizar, typed with
 * the composition DTO, ComposicaoViewModel and the composition module service.
 */
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Composicoes.ViewModels
{
    public class ComposicaoFichaAtualizarViewModel : FichaBaseAtualizar<ComposicaoMontagemDto, ComposicaoViewModel, IComposicaoModuleService>
    {
        public ComposicaoFichaAtualizarViewModel(IWService service) : base(service)
        {

        }
    }
}
