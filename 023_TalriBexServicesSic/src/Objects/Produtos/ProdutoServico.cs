/*
 * Maps a raw product row into the application's product model and resolves its foreign keys by
 * searching lookup lists. The constructor creates TipoProdutoServico. SetarProdutoEServico must
 * then be called to fill the properties; it takes the unit, state-taxation and brand ids from the
 * lists passed in and stores 0 whenever no entry matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Util.ProdutosServicos;

namespace TalriBex.ServicesSic.Objects.Produtos
{
    public class ProdutoServico
    {
        /// <summary>
        /// Inicializa a classe ProdutoServico
        /// </summary>
        public ProdutoServico()
        {
            TipoProdutoServico = new TipoProdutoEServico();
        }

        /// <summary>
        /// Efetua o mapeamento para implementação no contexto da aplicação. 
        /// </summary>
        /// <param name="produto">Objeto de produto do banco de dados sic</param>
        /// <param name="unidadesMedida">Lista de unidades de medida </param>
        /// <param name="grupos">Lista de grupos</param>
        /// <param name="tributacoesEstaduais">Lista de tributações estaduais</param>
        public void SetarProdutoEServico(Produto produto, IEnumerable<UnidadeMedida> unidadesMedida, IEnumerable<Grupo> grupos, IEnumerable<TributacaoEstadual> tributacoesEstaduais, IEnumerable<Marca> marcas)
        {
            Id = produto.Pro_seqinterna;
            // Every mapped row is marked as a product and not as a service.
            TipoProdutoServico.SetarTipoProduto(true);
            TipoProdutoServico.SetarTipoServico(false);
            Ativo = produto.Ativo;
            // The internal code is the same sequence number as Id, written as text.
            CodigoInterno = produto.Pro_seqinterna.ToString();
            Descricao = produto.Pro_descricao;
            Observacao = string.Empty;
            IdSubGrupo = Convert.ToInt32(produto.Cas_subgrupo);
            // An empty unit gives 0 without searching. Otherwise a Sigla must equal Pro_unidade
            // exactly, case included, or the id is also 0.
            IdUnidadeMedida = produto.Pro_unidade.IsNotNullOrEmpty() ? unidadesMedida.FirstOrDefault(unidade => unidade.Sigla.Equals(produto.Pro_unidade))?.Id ?? 0 : 0;
            // Negative prices are clamped: a Pro_creal of -5 gives 0, while 12.50 stays 12.50.
            PrecoCusto = produto.Pro_creal > decimal.Zero ? produto.Pro_creal : decimal.Zero;
            PrecoVenda = produto.pro_pvenda > decimal.Zero ? produto.pro_pvenda : decimal.Zero;
            // Finds the taxation entry whose Produtos holds this Pro_seqinterna. The groups built
            // by TributacaoEstadualLista split the products into separate sets, so at most one of
            // them matches, and the result is 0 when the product is in none.
            IdTributacaoEstadual = tributacoesEstaduais.FirstOrDefault(t => t.Produtos.Contains(produto.Pro_seqinterna))?.Id ?? 0;
            CodigoBarra = produto.Pro_codigo;
            Caracteristica = string.Empty;
            Quantidade = produto.Pro_saldo;
            // Exact, case-sensitive match on the brand description, giving 0 when no brand
            // matches; a brand with a null Descricao throws NullReferenceException when it is
            // reached.
            IdMarca = marcas.FirstOrDefault(marca => marca.Descricao.Equals(produto.Pro_marca))?.Id ?? 0;
            Ncm = produto.Pro_clfiscal;
            Cest = produto.Pro_cest;
        }

        #region [ Propriedades ]

        public int Id { get; private set; }
        public TipoProdutoEServico TipoProdutoServico { get; }
        public bool Ativo { get; private set; }
        public string CodigoInterno { get; private set; }
        public string CodigoBarra { get; private set; }
        public string Descricao { get; private set; }
        public string Caracteristica { get; private set; }
        public string Observacao { get; private set; }
        /// <summary>
        /// Always false for every mapped item.
        /// </summary>
        public bool Pesavel => false;
        public int IdSubGrupo { get; private set; }
        public int IdUnidadeMedida { get; private set; }
        public int IdTributacaoEstadual { get; private set; }
        public string Cest { get; private set; }
        public decimal PrecoCusto { get; private set; }
        public decimal PrecoVenda { get; private set; }
        public string Ncm { get; private set; }
        public int CodigoAtividade { get; private set; }
        public decimal PesoLiquido { get; private set; }
        public decimal PesoBruto { get; private set; }
        public string Fci { get; private set; }
        public int TipoDoItem { get; private set; }
        public decimal Quantidade { get; private set; }
        public decimal QuantidadeMinima { get; private set; }
        public int IdMarca { get; private set; }

        #endregion
    }
}
