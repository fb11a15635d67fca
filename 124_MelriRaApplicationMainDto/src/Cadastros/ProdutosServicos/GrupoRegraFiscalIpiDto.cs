/*
 * Fiscal rule group for IPI: entry and exit CST, a percentage and CodigoEnquadramento. Only
 * PercentualIpi has a default (0), so the strings start null.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(GrupoRegraFiscalIpiDtoNull))]
    public class GrupoRegraFiscalIpiDto
    {
        public virtual string CstEntrada { get; set; }
        public virtual string CstSaida { get; set; }
        public virtual decimal PercentualIpi { get; set; } = 0;
        public virtual string CodigoEnquadramento { get; set; }
    }
}
