using System;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    /// <summary>
    /// DTO de consulta de produtos para o terminal de consulta de produtos (TCP)
    /// </summary>
    public class ProdutoTerminalConsultaDto
    {
        #region Propriedades
        /// <summary>
        /// Retorna ou seta o CodigoBarra do produto
        /// </summary>
        public string CodigoBarra { get; set; }

        /// <summary>
        /// Retorna ou seta o descricao do Produto 
        /// </summary>
        public string Descricao { get; set; }

        /// <summary>
        /// Retorna ou seta o preco venda do Produto.
        /// </summary>
        public decimal PrecoVenda { get; set; }
        #endregion

        #region Construtores
        /// <summary>
        /// The defaults give the terminal empty text and a zero price when no product data is
        /// filled in. This also satisfies the NullGuard checks on the string properties.
        /// </summary>
        public  ProdutoTerminalConsultaDto()
        {
            CodigoBarra = String.Empty;
            Descricao = String.Empty;
            // Zero is the same value decimal would take by default. The assignment states it
            // explicitly alongside the empty strings.
            PrecoVenda = 0;
        }
        #endregion
    }
}
