/*
 * Holds a discount value and its TipoDescontoConvenio, set through the two-argument constructor
 * without any checks, while the parameterless constructor leaves both at defaults.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico {
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Model.Pessoas;

    public class ConvenioHistorico : IConvenioProxy {
        public ConvenioHistorico() {
        }

        public ConvenioHistorico(decimal desconto, TipoDescontoConvenio tipoDesconto) {
            this.Desconto = desconto;
            this.TipoDesconto = tipoDesconto;
        }

        public virtual decimal Desconto {
            get;
            protected set;
        }

        public virtual TipoDescontoConvenio TipoDesconto {
            get;
            protected set;
        }
    }
}
