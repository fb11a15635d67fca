/*
 * Update-record screen for extra-information entries; its behaviour comes from the generic base,
 * typed by DTO, view model and module service contract, which receives the injected service.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.InformacoesExtras
{
    public class InformacaoExtraFichaAtualizarViewModel : FichaBaseAtualizar<InformacaoExtraDto, InformacaoExtraViewModel, IInformacaoExtraModuleService>
    {
        public InformacaoExtraFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
