/*
 * Parses one fixed-width product line of an e-Pharma consultation reply into an authorized
 * product. RetornoConsultaEPharma creates one for each line after the first, and
 * ProdutoVendidoEPharma later copies its fields into a sale line.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.ePharma
{
    public class ProdutoAutorizadoEPharma : ProdutoAutorizado
    {
        public ProdutoAutorizadoEPharma(string linha)
        {
            // Fields are cut at fixed offsets, so the line needs at least 53 characters or
            // Substring throws. Everything from offset 53 onward is taken as the category code.
            var codigoBarras = linha.Substring(0, 13);
            var quantidadeAutorizada = linha.Substring(13, 2);
            var precoMaximoConsumidor = linha.Substring(15, 7);
            var precoFinal = linha.Substring(22, 7);
            var precoUnitario = linha.Substring(29, 7);
            var precoAquisicaoUnitario = linha.Substring(36, 7);
            var valorRepasseVarejo = linha.Substring(43, 7);
            var codigoTabelaPreco = linha.Substring(43, 7).LimparEspacos();
            var indicadorUsoMenorPreco = linha.Substring(50, 1);
            var motivoRejeicao = linha.Substring(51, 2).LimparEspacos();
            var codigoCategoriaProduto = linha.Substring(53).LimparEspacos();

            CodigoBarras = codigoBarras;
            Quantidade = quantidadeAutorizada.ToInt();
            // Prices arrive as 7 digits with two implied decimals. Inserting a comma after the
            // fifth digit turns "0001250" into "00012,50" before ToDecimal.
            PrecoMaximoConsumidor = precoMaximoConsumidor.Insert(5, ",").ToDecimal();
            PrecoFinal = precoFinal.Insert(5, ",").ToDecimal();
            PrecoUnitario = precoUnitario.Insert(5, ",").ToDecimal();
            PercentualDesconto = precoUnitario.Insert(5, ",").ToDecimal();
            PrecoAquisicaoUnitario = precoAquisicaoUnitario.Insert(5, ",").ToDecimal();
            ValorRepasseVarejo = valorRepasseVarejo.Insert(5, ",").ToDecimal();
            CodigoTabelaPreco = codigoTabelaPreco;
            // Only the exact character "1" sets the flag. Any other value, including a space,
            // gives false.
            IndicacaoUsoMenorPreco = indicadorUsoMenorPreco == "1";
            MotivoRejeicao = motivoRejeicao;
            CodigoCategoriaProduto = codigoCategoriaProduto;
            // Repasse, from the base type, mirrors the parsed ValorRepasseVarejo.
            Repasse = ValorRepasseVarejo;
        }

        public decimal PrecoMaximoConsumidor { get; protected set; }
        public decimal PrecoFinal { get; protected set; }
        public decimal PercentualDesconto { get; protected set; }
        public decimal PrecoAquisicaoUnitario { get; protected set; }
        public decimal ValorRepasseVarejo { get; protected set; }
        public string CodigoTabelaPreco { get; protected set; }
        public bool IndicacaoUsoMenorPreco { get; protected set; }
        public string MotivoRejeicao { get; protected set; }
        public string CodigoCategoriaProduto { get; protected set; }
    }
}
