/*
 * Collects a discount and its type through chained setters and passes them to the
 * ConvenioHistorico constructor in Criar.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico {
    using MelriRa.Infrastructure.Crosscutting.Enum;

    public class ConvenioHistoricoFactory {

        private decimal _desconto;
        private TipoDescontoConvenio _tipoDesconto;

        public virtual ConvenioHistoricoFactory SetarDesconto(decimal desconto) {
            _desconto = desconto;
            return this;
        }
        public virtual ConvenioHistoricoFactory SetarTipoDesconto(TipoDescontoConvenio tipoDesconto) {
            _tipoDesconto = tipoDesconto;
            return this;
        }

        /// <summary>
        /// Unset values arrive as zero and the enum's default, and since the factory keeps its
        /// values, repeated calls build equal records.
        /// </summary>
        public virtual ConvenioHistorico Criar() {
            return new ConvenioHistorico(_desconto, _tipoDesconto);
        }
    }
}
