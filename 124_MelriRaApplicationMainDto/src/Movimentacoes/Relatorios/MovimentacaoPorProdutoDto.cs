/*
 * Plain data row summing one product's movements: codes, NCM, quantity, net total, ST base, value
 * and rates, CFOP, CST/CSOSN and retained ST figures. EntradaSubstituicaoTributariaPorProdutoDto
 * inherits these members.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class MovimentacaoPorProdutoDto
    {
        public string CodigoInterno { get; set; } = string.Empty;
        public string Descricao { get; set; } = string.Empty;
        public string Ncm { get; set; } = string.Empty;
        public decimal Quantidade { get; set; } = 0;
        public decimal TotalLiquido { get; set; } = 0;
        public decimal ValorBaseCalculoSt { get; set; } = 0;
        public decimal ValorSt { get; set; } = 0;
        public decimal PercentualIcmsSt { get; set; } = 0;
        public decimal PercentualMva { get; set; } = 0;
        /// <summary>
        /// CFOP and CstCsosn are ints, so any leading zeros are lost and must be restored when
        /// shown.
        /// </summary>
        public int Cfop { get; set; } = 0;
        public int CstCsosn { get; set; } = 0;
        /// <summary>
        /// Retained ST figures are kept apart from ValorBaseCalculoSt and ValorSt and are not
        /// derived from them here.
        /// </summary>
        public decimal BaseCalculoStRetido { get; set; } = 0;
        public decimal ValorStRetido { get; set; } = 0;
    }
}
