/*
 * Flat, mutable record of one item in a movement history, holding product identification,
 * quantities and prices, plus bases, rates and amounts for IPI, ICMS, PIS, COFINS, ISS, IRRF and
 * import. Nothing is computed here: totals and tax values are stored as given, with no check that
 * they agree. The properties are non-virtual, so they cannot be overridden.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class HistoricoMovimentacaoItemDto
    {
        /// <summary>
        /// Every string field starts empty, so its property reads empty rather than null until a
        /// caller assigns null.
        /// </summary>
        private string cancelado = string.Empty;
        private string codigoInterno = string.Empty;
        private string codigoBarras = string.Empty;
        private string codigoBarrasTributavel = string.Empty;
        private string descricao = string.Empty;
        private string tipoProdutoServico = string.Empty;
        private string unidadeMedida = string.Empty;
        private string ncmNbs = string.Empty;
        /// <summary>
        /// Kept as text, with no parsing or validation here.
        /// </summary>
        private string fatorConversao = string.Empty;
        private string origemCSTIcms = string.Empty;
        private string vendedor = string.Empty;
        private string tecnico = string.Empty;
        private string numeroPedidoCompra = string.Empty;
        private string numeroItemPedidoCompra = string.Empty;

        /// <summary>
        /// Numero and Cfop are plain ints that read 0 when unset.
        /// </summary>
        public int Numero { get; set; }
        public int Cfop { get; set; }
        /// <summary>
        /// Cancelado is text, not a bool, so its meaning depends on the string that callers store.
        /// </summary>
        public string Cancelado { get => cancelado; set => cancelado = value; }
        public string CodigoInterno { get => codigoInterno; set => codigoInterno = value; }
        public string CodigoBarras { get => codigoBarras; set => codigoBarras = value; }
        public string CodigoBarrasTributavel { get => codigoBarrasTributavel; set => codigoBarrasTributavel = value; }
        public string Descricao { get => descricao; set => descricao = value; }
        public string TipoProdutoServico { get => tipoProdutoServico; set => tipoProdutoServico = value; }
        public string UnidadeMedida { get => unidadeMedida; set => unidadeMedida = value; }
        public string NcmNbs { get => ncmNbs; set => ncmNbs = value; }
        public string FatorConversao { get => fatorConversao; set => fatorConversao = value; }
        /// <summary>
        /// Amounts default to 0, and Total is not derived from Quantidade, PrecoUnitario, discounts
        /// or other expenses, so callers must keep them consistent.
        /// </summary>
        public decimal Quantidade { get; set; }
        public decimal PrecoUnitario { get; set; }
        public decimal TotalDesconto { get; set; }
        public decimal TotalOutrasDespesas { get; set; }
        public decimal TotalBruto { get; set; }
        public decimal Total { get; set; }
        /// <summary>
        /// Each tax code (CstIPI, CstPis, CstCofins, CstIss) is an int, so an unset code cannot be
        /// told apart from a stored 0.
        /// </summary>
        public int CstIPI { get; set; }
        public decimal PercentualBaseCalculoIPI { get; set; }
        public decimal PercentualIPI { get; set; }
        public decimal ValorBaseCalculoIPI { get; set; }
        public decimal ValorIPI { get; set; }
        /// <summary>
        /// The ICMS origin/CST is held as a string, unlike the int codes of the other taxes.
        /// </summary>
        public string OrigemCSTIcms { get => origemCSTIcms; set => origemCSTIcms = value; }
        public decimal PercentualBaseCalculoIcms { get; set; }
        public decimal PercentualReducaoBaseCalculoIcms { get; set; }
        public decimal PercentualReducaoBaseCalculoIcmsSt { get; set; }
        public decimal PercentualBaseCalculoIcmsSt { get; set; }
        public decimal PercentualIcms { get; set; }
        public decimal AliquotaEcf { get; set; }
        public decimal PercentualMva { get; set; }
        public decimal PercentualInterno { get; set; }
        public decimal PercentualDiferimento { get; set; }
        public decimal PercentualSimplesNacional { get; set; }
        public decimal PercentualFundoCombatePobreza { get; set; }
        /// <summary>
        /// Each base and amount pair is stored independently, so ValorIcms is not computed from
        /// ValorBaseCalculoIcms and PercentualIcms.
        /// </summary>
        public decimal ValorBaseCalculoIcms { get; set; }
        public decimal ValorIcms { get; set; }
        public decimal ValorBaseCalculoIcmsSt { get; set; }
        public decimal ValorSt { get; set; }
        public decimal ValorCreditoSimplesNacional { get; set; }
        public decimal ValorIcmsDesonerado { get; set; }
        public int CstPis { get; set; }
        public decimal PercentualBaseCalculoPis { get; set; }
        public decimal PercentualPis { get; set; }
        public decimal ValorBaseCalculoPis { get; set; }
        public decimal ValorPis { get; set; }
        public int CstCofins { get; set; }
        public decimal PercentualBaseCalculoCofins { get; set; }
        public decimal PercentualCofins { get; set; }
        public decimal ValorBaseCalculoCofins { get; set; }
        public decimal ValorCofins { get; set; }
        public int CstIss { get; set; }
        public decimal PercentualIss { get; set; }
        public decimal PercentualBaseCalculoIss { get; set; }
        public decimal ValorBaseCalculoIss { get; set; }
        public decimal ValorIss { get; set; }
        /// <summary>
        /// The IRRF rate and amount are also stored, not derived.
        /// </summary>
        public decimal PercentualIrrf { get; set; }
        public decimal ValorIrrf { get; set; }
        /// <summary>
        /// This is the only member that starts non-default: it stays true unless a caller sets it
        /// to false, so a new item opts in by default.
        /// </summary>
        public bool AbaterValorIrrfDoTotalLiquido { get; set; } = true;
        /// <summary>
        /// The import values, Frete and Seguro are stored amounts with no link to Total.
        /// </summary>
        public decimal ValorBaseCalculoImportacao { get; set; }
        public decimal ValorDespesaAduaneira { get; set; }
        public decimal ValorIof { get; set; }
        public decimal ValorImportacao { get; set; }
        public decimal Frete { get; set; }
        public decimal Seguro { get; set; }
        /// <summary>
        /// The seller, technician and purchase order references are text fields that start empty.
        /// </summary>
        public string Vendedor { get => vendedor; set => vendedor = value; }
        public string Tecnico { get => tecnico; set => tecnico = value; }
        public string NumeroPedidoCompra { get => numeroPedidoCompra; set => numeroPedidoCompra = value; }
        public string NumeroItemPedidoCompra { get => numeroItemPedidoCompra; set => numeroItemPedidoCompra = value; }
    }
}
