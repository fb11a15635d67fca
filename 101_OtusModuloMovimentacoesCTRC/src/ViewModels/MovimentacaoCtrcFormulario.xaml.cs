/*
 * Form for a CTRC movement. It builds its tabs once, in the constructor. Every tab gets its own
 * view model, and each of those wraps the same Dto.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels
{
    public class MovimentacaoCtrcFormulario : FormularioEntity<MovimentacaoCtrcDto>
    {
        public MovimentacaoCtrcFormulario(MovimentacaoCtrcDto dto) : base(dto)
        {
            AdicionarAbas();
        }

        /// <summary>
        /// The tabs are passed in this order: main data, totals, movements and payment. Because
        /// they all share one Dto, an edit in any tab reaches the same object.
        /// </summary>
        private void AdicionarAbas()
        {
            AdicionarProjetarAbas(new MovimentacaoCtrcAbaViewModel(new MovimentacaoCtrcViewModel(Dto)),
                new MovimentacaoCtrcTotaisAbaViewModel(new MovimentacaoCtrcTotaisViewModel(Dto)),
                new MovimentacaoCtrcMovimentacoesAbaViewModel(new MovimentacaoCtrcMovimentacoesViewModel(Dto)),
                new MovimentacaoCtrcPagamentoAbaViewModel(new Otus.Modulo.MovimentacoesCTRC.ViewModels.Pagamento
                    .PagamentoViewModel(Dto)));
        }
    }
}
