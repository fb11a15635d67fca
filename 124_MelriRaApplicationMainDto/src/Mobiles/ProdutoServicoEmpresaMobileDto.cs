/*
 * Flat transfer object for a company's product or service as sent to the mobile app. Most strings
 * default to empty, decimals to 0 and flags to false, so a new instance has few nulls. Imagem,
 * Estoque and CondicaoEspecial are the exceptions. The one computed member derives barcodes from
 * the attached stock when that stock converts to the grade-based form.
 */
#region

using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

using System.Collections.Generic;
using System.Linq;

#endregion

namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class ProdutoServicoEmpresaMobileDto
    {
        public string Id                  { get; set; } = string.Empty;
        public string Descricao           { get; set; } = string.Empty;
        public string Caracteristica      { get; set; } = string.Empty;
        public string CodigoInterno       { get; set; } = string.Empty;
        public string CodigoBarras        { get; set; } = string.Empty;
        public string UnidadeMedida       { get; set; } = string.Empty;
        public string UnidadeMedidaTributavel { get; set; } = string.Empty;
        public string Marca               { get; set; } = string.Empty;
        public string SubGrupoReferencia  { get; set; } = string.Empty;
        public string EmpresaReferencia   { get; set; } = string.Empty;
        public string EstoqueReferencia   { get; set; } = string.Empty;
        public string PrecoReferencia     { get; set; } = string.Empty;
        public string ImpressoraReferencia { get; set; } = string.Empty;
        public string CaminhoImpressora   { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to Produto while IsProduto defaults to false. This class does not keep the two
        /// in sync, so callers set both.
        /// </summary>
        public TipoProdutoServico Tipo  { get; set; } = TipoProdutoServico.Produto;
        public decimal Quantidade         { get; set; } = 0;
        public decimal QuantidadeSaldo    { get; set; } = 0;
        public decimal PrecoVenda         { get; set; } = 0;
        public decimal PrecoCusto         { get; set; } = 0;
        public decimal LimiteDesconto     { get; set; } = 0;
        public  int AvancoPapel           { get; set; }
        public string Observacao          { get; set; } = string.Empty;
        public bool Ativo                 { get; set; } = false;
        public bool IsVendavel            { get; set; } = false;
        public bool IsProduto             { get; set; } = false;
        public bool IsPesavel             { get; set; } = false;
        public bool IsEstoqueControlado   { get; set; } = false;
        public bool DisponivelApp         { get; set; } = false;
        public decimal Tara               { get; set; } = 0;
        public decimal PesoLiquido        { get; set; } = 0;
        public decimal PesoBruto          { get; set; } = 0;
        public string DataUltimaCompra    { get; set; } = string.Empty;
        public string Link                { get; set; } = string.Empty;
        public string CodigoBarrasTributavel { get; set; } = string.Empty;
        /// <summary>
        /// Starts as an empty sequence rather than null, so it can be enumerated without a null
        /// check.
        /// </summary>
        public IEnumerable<CodigoBarraAlternativoMobileDto> CodigosBarrasAlternativos { get; set; } = Enumerable.Empty<CodigoBarraAlternativoMobileDto>();
        public string Localizacao         { get; set; } = string.Empty;
        public bool    ImprimirEmFormadoDeEtiquetaDeConsumo { get; set; } = false;
        /// <summary>
        /// Has no initializer, so it stays null until assigned, unlike the other strings.
        /// </summary>
        public string Imagem              { get; set; }
        public bool TemImagem             { get; set; } = false;
        /// <summary>
        /// Null unless assigned. CodigoBarrasGrades reads it on every access.
        /// </summary>
        public EstoqueMobileDto Estoque   { get; set; }
        public CondicaoEspecialMobileDto CondicaoEspecial { get; set; }
        public decimal PercentualCashback { get; set; } = 0;
        public decimal PrecoVendaCadastro { get; set; } = 0;
        public decimal PercentualComissao { get; set; } = 0;
        
        /// <summary>
        /// Recomputed on each read. It converts Estoque with the To helper, then projects each
        /// grade's barcode in grade order. If the conversion or Grades yields null, it returns an
        /// empty sequence. For example, stock with three grades gives three barcodes. There is no
        /// setter, so it always reflects the current Estoque.
        /// </summary>
        public IEnumerable<string> CodigoBarrasGrades => 
            Estoque.To<EstoqueGradeMobileDto>()?
                .Grades?.Select(y => y.CodigoBarras) ?? Enumerable.Empty<string>();
    }
}
