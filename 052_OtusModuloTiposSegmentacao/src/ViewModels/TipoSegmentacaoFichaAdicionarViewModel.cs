/*
 * Ties the generic add-form base to the segmentation type's DTO, view model and service contract.
 * All behaviour comes from the base, which receives the injected IWService.
 */
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TiposSegmentacao.ViewModels
{
    public class TipoSegmentacaoFichaAdicionarViewModel :
        FichaBaseAdicionar<TipoSegmentacaoDto, TipoSegmentacaoViewModel, ITipoSegmentacaoModuleService>
    {
        public TipoSegmentacaoFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
