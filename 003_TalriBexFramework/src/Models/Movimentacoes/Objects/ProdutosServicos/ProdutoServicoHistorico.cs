/*
 * Builds an item's product snapshot in two stages. The first stage takes the source's own values
 * and the unit, looked up among the converted units. The second stage runs only when the product
 * id matches a converted product and copies that product's reference, codes, GLP share and
 * indicators. The kind name is parsed with StringToEnum and mapped to the target's
 * TipoProdutoServico by RetornaTipoProdutoServico. Without a match, the second stage's properties
 * keep their defaults: null strings, zero numbers and each indicator enum's zero value.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Services.Dados;
using TipoProdutoServico = MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.ProdutosServicos
{
    /// <summary>
    /// The product or service of an item as it stood at the movement. The source gives its kind by
    /// name (a TipoProdutoOuServico member) and its ids; the saved product and unit give the
    /// references, the accounting code, the ANP code, the GLP share and the rounding and production
    /// indicators.
    /// </summary>
    public class ProdutoServicoHistorico
    {
        public ProdutoServicoHistorico(string tipoProdutoOuServico, int idProdutoServico, int idUnidadeMedida, string codigoInterno,
            string codigoBarra, string descricao, decimal percentualComissao)
        {
            // The name is first parsed into the source enum and then mapped to the target enum;
            // for example, a name that parses to Combustivel ends up as ProdutoCombustivel.
            TipoProdutoOuServico = RetornaTipoProdutoServico(tipoProdutoOuServico.StringToEnum<TipoProdutoOuServico>());
            CodigoInterno = codigoInterno;
            CodigoBarra = codigoBarra;
            Descricao = descricao;
            PercentualComissao = percentualComissao;
            // The unit snapshot is always built. When SingleOrDefault finds no unit it passes
            // null, and the snapshot's three fields stay null.
            UnidadeMedidaHistorico = new UnidadeMedidaHistorico(InformacaoPropriedade.UnidadesMedidas[idUnidadeMedida].SingleOrDefault());

            var produtoServicoEmpresa = InformacaoPropriedade.ProdutosServicosEmpresa[idProdutoServico].SingleOrDefault();

            // The early return skips only the saved product's fields, because the unit and the
            // source values have already been set.
            if (produtoServicoEmpresa == null)
                return;

            // Takes the product's ObjectIdProdutoServico, not the record's own ObjectId.
            ProdutoServicoReferencia = produtoServicoEmpresa.ObjectIdProdutoServico;
            CodigoContabil = produtoServicoEmpresa.CodigoContabil;
            CodigoAnp = produtoServicoEmpresa.CodigoAnp;
            PercentualGlp = produtoServicoEmpresa.PercentualGlp;
            // Iat and Ippt arrive as names and are parsed with StringToEnum into the two indicator
            // enums.
            IndicadorArredondamentoTruncamento = produtoServicoEmpresa.Iat.StringToEnum<IndicadorArredondamentoTruncamento>();
            IndicadorProducaoPropriaTerceiro = produtoServicoEmpresa.Ippt.StringToEnum<IndicadorProducaoPropriaTerceiro>();
        }

        /// <summary>
        /// The target's kind of product, as the product projection picks it.
        /// </summary>
        private static TipoProdutoServico RetornaTipoProdutoServico(TipoProdutoOuServico tipoProdutoOuServico)
        {
            // Only five source kinds have a specific target kind. Every other member falls to
            // ProdutoGeral, so a source kind added without a case here is treated as a general
            // product.
            switch (tipoProdutoOuServico)
            {
                case Enums.ProdutoEServicoEmpresa.TipoProdutoOuServico.Servico:
                    return TipoProdutoServico.Servico;
                case Enums.ProdutoEServicoEmpresa.TipoProdutoOuServico.Medicamento:
                    return TipoProdutoServico.Medicamento;
                case Enums.ProdutoEServicoEmpresa.TipoProdutoOuServico.Composicao:
                    return TipoProdutoServico.ProdutoComposicao;
                case Enums.ProdutoEServicoEmpresa.TipoProdutoOuServico.Combustivel:
                    return TipoProdutoServico.ProdutoCombustivel;
                case Enums.ProdutoEServicoEmpresa.TipoProdutoOuServico.Glp:
                    return TipoProdutoServico.ProdutoGlp;
                default:
                    return TipoProdutoServico.ProdutoGeral;
            }
        }

        public TipoProdutoServico TipoProdutoOuServico { get; }
        public string ProdutoServicoReferencia { get; }
        public string CodigoInterno { get; }
        public string CodigoBarra { get; }
        public string Descricao { get; }
        public decimal PercentualComissao { get; }
        public UnidadeMedidaHistorico UnidadeMedidaHistorico { get; }
        public string CodigoContabil { get; }
        /// <summary>
        /// Stays zero, like PercentualGlp, when no converted product matched the id.
        /// </summary>
        public int CodigoAnp { get; }
        public decimal PercentualGlp { get; }
        public IndicadorArredondamentoTruncamento IndicadorArredondamentoTruncamento { get; }
        public IndicadorProducaoPropriaTerceiro IndicadorProducaoPropriaTerceiro { get; }
    }
}
