/*
 * Update form for ObservacaoDadoAdicional records. FichaBaseAtualizar supplies all behaviour once
 * bound to this DTO, view model and module service contract, and it receives the IWService
 * unchanged.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.ObservacoesDadosAdicionais
{
    public class ObservacaoDadoAdicionalFichaAtualizarViewModel : FichaBaseAtualizar<ObservacaoDadoAdicionalDto, 
        ObservacaoDadoAdicionalViewModel, IObservacaoDadoAdicionalModuleService>
    {
        public ObservacaoDadoAdicionalFichaAtualizarViewModel(IWService service)
            : base(service)
        { }
    }
}
