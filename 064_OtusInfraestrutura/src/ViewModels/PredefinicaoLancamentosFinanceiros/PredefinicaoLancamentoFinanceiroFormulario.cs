/*
 * Form for one financial entry predefinition. On construction it wraps the base class's Dto in a
 * PredefinicaoLancamentoFinanceiroViewModel and registers that view model as a tab inside a
 * PredefinicaoLancamentoFinanceiroAbaViewModel.
 */
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.PredefinicaoLancamentosFinanceiros
{
    public class PredefinicaoLancamentoFinanceiroFormulario : FormularioEntity<PredefinicaoLancamentoFinanceiroDto>
    {
        public PredefinicaoLancamentoFinanceiroFormulario(PredefinicaoLancamentoFinanceiroDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new PredefinicaoLancamentoFinanceiroAbaViewModel(new PredefinicaoLancamentoFinanceiroViewModel(Dto)));
        }
    }
}
