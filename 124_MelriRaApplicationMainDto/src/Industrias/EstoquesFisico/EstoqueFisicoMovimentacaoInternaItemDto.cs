/*
 * Holds one line of an internal stock transfer: the product's codes and description plus two
 * quantity snapshots, EstoqueOrigem and EstoqueDestino. Strings start empty and both snapshots
 * start as separate EstoqueFisicoQuantidadeDtoNull instances, so readers can dereference them
 * without null checks unless a caller assigns null.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System;

namespace MelriRa.Application.Main.Dto.Industrias.EstoquesFisico
{
    public class EstoqueFisicoMovimentacaoInternaItemDto
    {
        public string CodigoInterno
        {
            get { return codigoInterno; }
            set { codigoInterno = value; }
        }
        private string codigoInterno = String.Empty;

        public string ProdutoReferencia
        {
            get { return produtoReferencia; }
            set { produtoReferencia = value; }
        }
        private string produtoReferencia = String.Empty;

        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }
        private string descricao = String.Empty;

        public EstoqueFisicoQuantidadeDto EstoqueOrigem
        {
            get { return estoqueOrigem; }
            set { estoqueOrigem = value; }
        }
        /// <summary>
        /// Writes to this placeholder's properties do not show up in reads, because the null
        /// subtype overrides only the getters.
        /// </summary>
        private EstoqueFisicoQuantidadeDto estoqueOrigem = new EstoqueFisicoQuantidadeDtoNull();

        public EstoqueFisicoQuantidadeDto EstoqueDestino
        {
            get { return estoqueDestino; }
            set { estoqueDestino = value; }
        }
        private EstoqueFisicoQuantidadeDto estoqueDestino = new EstoqueFisicoQuantidadeDtoNull();
    }
}
