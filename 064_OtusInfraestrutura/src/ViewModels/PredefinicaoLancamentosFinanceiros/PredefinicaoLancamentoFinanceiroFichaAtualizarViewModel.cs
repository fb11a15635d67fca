/*
 * Update form view model for financial entry predefinitions. It only fixes the FichaBaseAtualizar
 * type arguments to the predefinition DTO, its view model and its module service contract, and
 * forwards the IWService to the base.
 */
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.PredefinicaoLancamentosFinanceiros
{
    public class PredefinicaoLancamentoFinanceiroFichaAtualizarViewModel : FichaBaseAtualizar<PredefinicaoLancamentoFinanceiroDto,
                                                                            PredefinicaoLancamentoFinanceiroViewModel,
                                                                            IPredefinicaoLancamentoFinanceiroModuleService>
    {
        public PredefinicaoLancamentoFinanceiroFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
