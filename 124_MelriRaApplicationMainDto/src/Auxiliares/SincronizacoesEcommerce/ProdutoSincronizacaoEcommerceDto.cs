/*
 * Carries one product's data for an e-commerce synchronization: stock quantities and limits, price
 * table and promotion prices, highlight and free-shipping flags, dimensions, images, file fields
 * and grades. Under NullGuard the properties reject null, so every string starts as empty text and
 * every collection as an empty sequence.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using NullGuard;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce
{
    [NullGuard(ValidationFlags.Properties)]
    public class ProdutoSincronizacaoEcommerceDto : BaseDto
    {
        #region Propriedades
        public string ProdutoEmpresaReferencia { get; set; } = string.Empty;
        public string ProdutoEmpresaDescricao { get; set; } = string.Empty;
        public string Descricao { get; set; } = string.Empty;
        public string Especificacoes { get; set; } = string.Empty;
        public string FichaTecnica { get; set; } = string.Empty;
        public decimal QuantidadeMaxima { get; set; }
        public decimal QuantidadeMinima { get; set; }
        public decimal Quantidade { get; set; }
        public bool EmDestaque { get; set; }
        /// <summary>
        /// Imagens holds raw byte arrays while ImagensExcluir holds strings, so the two lists have
        /// different element types and are not paired by index.
        /// </summary>
        public IEnumerable<byte[]> Imagens { get; set; } = Enumerable.Empty<byte[]>();
        public IEnumerable<string> ImagensExcluir { get; set; } = Enumerable.Empty<string>();
        public string TabelaPrecoReferencia { get; set; } = string.Empty;
        public string TabelaPrecoDescricao { get; set; } = string.Empty;
        public string PromocaoDescricao { get; set; } = string.Empty;
        public decimal PrecoOriginal { get; set; }
        public decimal PrecoPromocional { get; set; }
        public string Arquivo { get; set; } = string.Empty;
        public string NomeArquivo { get; set; } = string.Empty;
        /// <summary>
        /// Computed display text with no setter, so it always follows EmDestaque: true gives "Sim",
        /// false gives "Não".
        /// </summary>
        public string DestaqueToText => EmDestaque ? "Sim" : "Não";
        public bool ExcluirArquivo { get; set; }
        public bool FreteGratis { get; set; }
        public int Peso { get; set; }
        public int Largura { get; set; }
        public int Altura { get; set; }
        public int Comprimento { get; set; }
        public int DiasReposicao { get; set; }
        /// <summary>
        /// Starts as an empty sequence, so a product without grades can be enumerated without a
        /// null check.
        /// </summary>
        public IEnumerable<GradeProdutoSincronizacaoEcommerceDto> Grades { get; set; } = Enumerable.Empty<GradeProdutoSincronizacaoEcommerceDto>();
        public bool ExportarCsv { get; set; }
        #endregion
    }
}
