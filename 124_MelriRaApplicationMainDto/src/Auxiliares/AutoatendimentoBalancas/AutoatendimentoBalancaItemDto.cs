/*
 * Pairs a product with a substitute product. Each instance gets its own
 * ProdutoServicoEmpresaDtoNull defaults, so neither property is ever null. Assigning null throws
 * ArgumentNullException.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.AutoatendimentoBalancas
{
    public class AutoatendimentoBalancaItemDto
    {
        private ProdutoServicoEmpresaDto produto = new ProdutoServicoEmpresaDtoNull();
        public ProdutoServicoEmpresaDto Produto
        {
            get => produto;
            set => produto = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Holds the ProdutoServicoEmpresaDtoNull default when no substitute has been assigned.
        /// </summary>
        private ProdutoServicoEmpresaDto produtoSubstituto = new ProdutoServicoEmpresaDtoNull();
        public ProdutoServicoEmpresaDto ProdutoSubstituto
        {
            get => produtoSubstituto;
            set => produtoSubstituto = value ?? throw new ArgumentNullException(nameof(value));
        }
    }
}
