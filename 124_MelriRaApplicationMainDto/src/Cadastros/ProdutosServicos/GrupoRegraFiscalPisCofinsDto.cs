/*
 * Fiscal rule group for PIS and COFINS: entry and exit CST, one percentage per tax, Nri and
 * AmparoLegal. Percentages default to 0 and strings to null. KnownType admits the Null subtype in
 * data-contract serialization.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(GrupoRegraFiscalPisCofinsDtoNull))]
    public class GrupoRegraFiscalPisCofinsDto
    {
        public virtual string CstEntrada { get; set; }
        public virtual string CstSaida { get; set; }
		public virtual decimal PercentualPis { get; set; } = 0;
		public virtual decimal PercentualCofins { get; set; } = 0;
		public virtual string Nri { get; set; }
		public virtual string AmparoLegal { get; set; }
    }
}
