/*
 * Settable data record for commission settings: a decimal percentage, a TipoDeComissao kind, a
 * flag to pay the commission on receipt, and free-text region, code and calculation-base fields.
 */
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
    public class Colaborador
    {
        public int Id { get; set; }

        public decimal PercentualComissao { get; set; }

        public TipoDeComissao TipoDeComissao { get; set; }

        public string RegiaoAtuacao { get; set; }

        public bool PagarComissaoAoReceber { get; set; }

        public string CodigoFrentista { get; set; }

        public string BaseCalculoComissao { get; set; }
    }
}
