/*
 * Holds one medicine line of a popular-pharmacy request as the source gave it, plus two values
 * looked up among the converted products. The constructor copies every quantity and price
 * unchanged and derives no totals. It then resolves idProdutoServico through
 * InformacaoPropriedade.ProdutosServicosEmpresa to get the product reference and the description.
 */
using System.Linq;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.FarmaciasPopulares.Objects
{
    /// <summary>
    /// A medicine of a popular-pharmacy request: its bar code, authorisations, quantities, prices
    /// and the converted product it was sold as, whose description it takes.
    /// </summary>
    public class Medicamento
    {
        public Medicamento(string codigoBarra, string autorizacaoEstorno, string autorizacaoMedicamento, decimal quantidadeAutorizada,
            decimal quantidadeDevolvida, decimal quantidadeEstornada, decimal quantidadePrescrita, decimal quantidadeSolicitada,
            decimal quantidadeInformada, string statusTransacao, decimal valorPrecoSubsidiadoMs, decimal valorPrecoSubsidiadoPaciente,
            decimal valorPrecoSubsidiadoPacientePosEstorno, decimal valorPrecoVenda, decimal valorSubsidiadoMsPosEstorno,
            decimal valorTotalVendaPosEstorno, int idProdutoServico)
        {
            CodigoBarra = codigoBarra;
            AutorizacaoEstorno = autorizacaoEstorno;
            AutorizacaoMedicamento = autorizacaoMedicamento;
            QuantidadeAutorizada = quantidadeAutorizada;
            QuantidadeDevolvida = quantidadeDevolvida;
            QuantidadeEstornada = quantidadeEstornada;
            QuantidadePrescrita = quantidadePrescrita;
            QuantidadeSolicitada = quantidadeSolicitada;
            QuantidadeInformada = quantidadeInformada;
            StatusTransacao = statusTransacao;
            ValorPrecoSubsidiadoMs = valorPrecoSubsidiadoMs;
            ValorPrecoSubsidiadoPaciente = valorPrecoSubsidiadoPaciente;
            ValorPrecoSubsidiadoPacientePosEstorno = valorPrecoSubsidiadoPacientePosEstorno;
            ValorPrecoVenda = valorPrecoVenda;
            ValorSubsidiadoMsPosEstorno = valorSubsidiadoMsPosEstorno;
            ValorTotalVendaPosEstorno = valorTotalVendaPosEstorno;

            // SingleOrDefault yields null when the id matches no converted product, and it throws
            // when the id matches more than one. idProdutoServico is used only here and is not
            // stored.
            var produtoServicoEmpresa = InformacaoPropriedade.ProdutosServicosEmpresa[idProdutoServico].SingleOrDefault();
            // With no match, the null-conditional operator leaves both the reference and Descricao
            // null instead of failing, and the medicine still keeps all its source values.
            ProdutoServicoEmpresaReferencia = produtoServicoEmpresa?.ObjectId;
            Descricao = produtoServicoEmpresa?.DescricaoProdutoServico;
        }

        public string CodigoBarra { get; }
        /// <summary>
        /// The description never comes from the source. It is the converted product's
        /// DescricaoProdutoServico, or null when no product matched.
        /// </summary>
        public string Descricao { get; }
        public string AutorizacaoEstorno { get; }
        public string AutorizacaoMedicamento { get; }
        public decimal QuantidadeAutorizada { get; }
        public decimal QuantidadeDevolvida { get; }
        public decimal QuantidadeEstornada { get; }
        public decimal QuantidadePrescrita { get; }
        public decimal QuantidadeSolicitada { get; }
        public decimal QuantidadeInformada { get; }
        public string StatusTransacao { get; }
        public decimal ValorPrecoSubsidiadoMs { get; }
        public decimal ValorPrecoSubsidiadoPaciente { get; }
        public decimal ValorPrecoSubsidiadoPacientePosEstorno { get; }
        public decimal ValorPrecoVenda { get; }
        public decimal ValorSubsidiadoMsPosEstorno { get; }
        public decimal ValorTotalVendaPosEstorno { get; }
        /// <summary>
        /// This is the matched record's own ObjectId, whereas ProdutoServicoHistorico takes
        /// ObjectIdProdutoServico from the same kind of record.
        /// </summary>
        public string ProdutoServicoEmpresaReferencia { get; }
    }
}
