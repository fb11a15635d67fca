/*
 * Add-form view model that plugs the operation DTO, its row view model and the module service
 * contract into the shared add-form base as generic arguments, passing the injected service
 * straight through.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using static MelriRa.Infrastructure.Crosscutting.Constant.Constants;

namespace Otus.Modulo.OperacoesFiscais.ViewModels
{
    public class OperacaoFiscalFichaAdicionarViewModel : FichaBaseAdicionar<OperacaoFiscalDto, OperacaoFiscalViewModel, IOperacaoFiscalModuleService>
    {
        public OperacaoFiscalFichaAdicionarViewModel(IWService service)
            : base(service) { }
    }
}
