/*
 * Builds a Convenio from a discount amount and discount type set through chained calls; anything
 * not set before Criar keeps its default, which is 0 for the discount.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    public class ConvenioFactory
    {
        private decimal _desconto;
        private TipoDescontoConvenio _tipoDesconto;

        public virtual ConvenioFactory SetarDesconto(decimal desconto)
        {
            _desconto = desconto;
            return this;
        }

        public virtual ConvenioFactory SetarTipoDesconto(TipoDescontoConvenio tipoDesconto)
        {
            _tipoDesconto = tipoDesconto;
            return this;
        }

        public virtual Convenio Criar()
        {
            return new Convenio(_desconto, _tipoDesconto);
        }
    }
}
