/*
 * Holds an item line's totals: surcharges, discounts, desonerated tax with its reason code, gross
 * and net totals, freight, insurance and other expenses, two flags and the per-tax records. Each
 * tax record (IPI, PIS, COFINS, ICMS, ISSQN, import tax, ICMS UF-dest) appears as an object and an
 * integer id. Total and TotalBruto are stored as set, not derived from the other fields.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemTotalizacao
    {
        public int Id { get; set; }
        public decimal Acrescimo { get; set; }
        public decimal AcrescimoCalculado { get; set; }
        public decimal DescontoCalculado { get; set; }
        public decimal DescontoDigitado { get; set; }
        public decimal ImpostoDesonerado { get; set; }
        public int CodigoMotivoImpostoDesonerado { get; set; }
        public decimal Total { get; set; }
        public decimal TotalBruto { get; set; }
        public decimal OutrasDespesas { get; set; }
        public decimal Frete { get; set; }
        public decimal FreteFora { get; set; }
        public decimal Seguro { get; set; }
        public bool GerarFinanceiro { get; set; }
        public bool ComporTotalNota { get; set; }
        /// <summary>
        /// Object and id are independent, so a null MovimentacaoItemIpi can sit beside a nonzero
        /// MovimentacaoItemIpiId; the same applies to every pair below.
        /// </summary>
        public MovimentacaoItemIpi MovimentacaoItemIpi { get; set; }
        public int MovimentacaoItemIpiId { get; set; }
        public MovimentacaoItemPis MovimentacaoItemPis { get; set; }
        public int MovimentacaoItemPisId { get; set; }
        public MovimentacaoItemCofins MovimentacaoItemCofins { get; set; }
        public int MovimentacaoItemCofinsId { get; set; }
        public MovimentacaoItemIcms MovimentacaoItemIcms { get; set; }
        public int MovimentacaoItemIcmsId { get; set; }
        public MovimentacaoItemIssqn MovimentacaoItemIssqn { get; set; }
        public int MovimentacaoItemIssqnId { get; set; }
        public MovimentacaoItemImpostoImp MovimentacaoItemImpostoImp { get; set; }
        public int MovimentacaoItemImpostoImpId { get; set; }
        public MovimentacaoItemIcmsUfDest MovimentacaoItemIcmsUfDest { get; set; }
        public int MovimentacaoItemIcmsUfDestId { get; set; }
    }
}
