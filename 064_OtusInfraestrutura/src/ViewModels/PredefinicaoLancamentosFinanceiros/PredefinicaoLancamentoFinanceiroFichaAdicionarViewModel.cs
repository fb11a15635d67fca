/*
 * Add form view model for financial entry predefinitions. It only fixes the FichaBaseAdicionar
 * type arguments to the predefinition DTO, its view model and its module service contract, and
 * forwards the IWService to the base.
 */
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.PredefinicaoLancamentosFinanceiros
{
    public class PredefinicaoLancamentoFinanceiroFichaAdicionarViewModel : FichaBaseAdicionar<PredefinicaoLancamentoFinanceiroDto,
                                                                            PredefinicaoLancamentoFinanceiroViewModel,
                                                                            IPredefinicaoLancamentoFinanceiroModuleService>
    {
        public PredefinicaoLancamentoFinanceiroFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
