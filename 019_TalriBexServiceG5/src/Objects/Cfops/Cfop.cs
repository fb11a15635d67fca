/*
 * Data record for a Cfop: integer Id and Codigo plus four enum settings, TipoMovimentoEstoque,
 * TipoMovimentoFinanceiro, TipoCompoeTotalDaNota and TipoGeraCreditoPisCofins.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Cfops
{
    public class Cfop
    {

        public int Id { get; set; }

        public int Codigo { get; set; }

        /// <summary>
        /// Enum properties read as the member with underlying value 0 until set.
        /// </summary>
        public MovimentoEstoque TipoMovimentoEstoque { get; set; }

        public MovimentoFinanceiro TipoMovimentoFinanceiro { get; set; }

        public CompoeTotalDaNota TipoCompoeTotalDaNota { get; set; }

        public GeraCreditoPisCofins TipoGeraCreditoPisCofins { get; set; }
    }
}
