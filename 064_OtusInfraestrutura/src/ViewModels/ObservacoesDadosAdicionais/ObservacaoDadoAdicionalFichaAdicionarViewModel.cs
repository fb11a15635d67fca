/*
 * Add form for ObservacaoDadoAdicional records. FichaBaseAdicionar supplies all behaviour once
 * bound to this DTO, view model and module service contract, and it receives the IWService
 * unchanged.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.ObservacoesDadosAdicionais
{
    public class ObservacaoDadoAdicionalFichaAdicionarViewModel : FichaBaseAdicionar<ObservacaoDadoAdicionalDto, 
        ObservacaoDadoAdicionalViewModel, IObservacaoDadoAdicionalModuleService>
    {
        public ObservacaoDadoAdicionalFichaAdicionarViewModel(IWService service)
            : base(service)
        { }
    }
}
