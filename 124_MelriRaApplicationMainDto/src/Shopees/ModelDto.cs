using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Shopees
{
    /// <summary>
    /// Modelo de anúncio da plataforma Shopee
    /// </summary>
    public class ModelDto
    {
        /// <summary>
        /// Identificador do modelo
        /// </summary>
        public string Id { get; set; } = string.Empty;
        
        /// <summary>
        /// Nome do modelo
        /// </summary>
        public string Nome { get; set; } = string.Empty;

        /// <summary>
        /// Linha do modelo
        /// </summary>
        public string Linha { get; set; } = string.Empty;

        /// <summary>
        /// Coluna do modelo
        /// </summary>
        public string Coluna { get; set; } = string.Empty;
        
        /// <summary>
        /// Lista de id de variações do modelo
        /// </summary>
        public IEnumerable<int> Variacao { get; set; } = Enumerable.Empty<int>();

        /// <summary>
        /// Url da imagem do modelo
        /// </summary>
        public string UrlImagem { get; set; } = string.Empty;

        /// <summary>
        /// Id da imagem do modelo
        /// </summary>
        public string IdImagem { get; set; } = string.Empty;

        /// <summary>
        /// Preço do modelo
        /// </summary>
        public decimal Preco { get; set; }

        /// <summary>
        /// Estoque do modelo
        /// </summary>
        public int QuantidadeDisponivel { get; set; }

        /// <summary>
        /// Sku do modelo
        /// </summary>
        public string Sku { get; set; } = string.Empty; 

        /// <summary>
        /// Código de barras do modelo
        /// </summary>
        public string CodigoBarras { get; set; } = string.Empty;

        /// <summary>
        /// Identificador do modelo na Shopee
        /// </summary>
        public long ModelIdShopee { get; set; }
    }
}
