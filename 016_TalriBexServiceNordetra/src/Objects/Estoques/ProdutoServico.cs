/*
 * Maps one Tb_Estoque row into the flat product/service shape, resolving the unit-of-measure id
 * and the state tax group from lookups that the caller passes in. The common fields are filled for
 * every row. The product-only fields (barcode, NCM, weights, stock quantities, tax group) are
 * filled only when the row has a Produto; for a pure service they keep their defaults. Composition
 * and serials are projected lazily from the source row.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.ServiceNordetra.Types;

namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class ProdutoServico
    {
        public ProdutoServico()
        {
            TipoProdutoServico = new TipoProdutoEServico();
        }

        public void SetarProdutoEServico(Tb_Estoque estoque, ILookup<string, Tb_Uni_Medida> medidas, IEnumerable<TributacaoEstadual> tributacoesEstaduais)
        {
            Id = estoque.Id_Estoque;
            // The two flags come from which child record is present, so a row with both Produto
            // and Servico is marked as both.
            TipoProdutoServico.SetarTipoProduto(estoque.Produto != null);
            TipoProdutoServico.SetarTipoServico(estoque.Servico != null);
            DataInclusao = estoque.Dt_Cadast;
            // The comparison is case-sensitive, so only statuses starting with an upper-case "A"
            // count as active.
            Ativo = estoque.Status.StartsWith("A");
            CodigoInterno = estoque.Id_Estoque.ToString();
            Descricao = estoque.Descricao;
            Observacao = estoque.Observacao;
            IdSubGrupo = estoque.Id_Grupo;
            // The unit text is upper-cased before the lookup, so the lookup keys must be
            // upper-case. A missing key gives an empty group and therefore 0. Example: "kg" looks
            // up "KG", and if no "KG" entry exists the id is 0.
            IdUnidadeMedida = estoque.Uni_Medida.IsNotNullOrEmpty() ? medidas[estoque.Uni_Medida.ToUpper()].FirstOrDefault()?.Id ?? 0 : 0;
            // Zero or negative source prices are clamped to 0 rather than carried over.
            PrecoCusto = estoque.Prc_Custo > 0 ? estoque.Prc_Custo.ToDecimal() : 0;
            PrecoVenda = estoque.Prc_Venda > 0 ? estoque.Prc_Venda.ToDecimal() : 0;
            TipoDoItem = estoque.Id_TipoItem.ToInt();
            SetarComposicao(estoque.Composicao);
            // Select is deferred, so the Seriais objects are built from estoque.Seriais each time
            // the result is enumerated; the source collection must not be null.
            Seriais = estoque.Seriais.Select(s => new Seriais(s.Num_Serial));
            if (estoque.Produto == null)
            {
                return;
            }
            // Picks the first state tax group whose product list contains this stock id, in the
            // order the sequence yields them; 0 means no group claims it.
            IdTributacaoEstadual = tributacoesEstaduais.FirstOrDefault(t => t.Produtos.Contains(estoque.Id_Estoque))?.Id ?? 0;
            CodigoBarra = estoque.Produto.Cod_Barra;
            Caracteristica = estoque.Produto.Desc_Cmpl;
            Cest = estoque.Produto.Cod_Cest;
            // Gross and net weight both come from the single Peso column, so they are always
            // equal.
            PesoBruto = estoque.Produto.Peso.ToDecimal();
            PesoLiquido = estoque.Produto.Peso.ToDecimal();
            Ncm = estoque.Produto.Cod_Ncm;
            Fci = estoque.Produto.Fci;
            Iat = estoque.Produto.Iat.GetEnumFromDescription<Iat>();
            Ippt = estoque.Produto.Ippt.GetEnumFromDescription<Ippt>();
            Quantidade = estoque.Produto.Qtd_Atual.ToDecimal();
            QuantidadeMinima = estoque.Produto.Qtd_Minim.ToDecimal();    
        }

        /// <summary>
        /// Leaves Composicao null when the row has no composition or an empty item list, so
        /// consumers must treat null as "not composed".
        /// </summary>
        private void SetarComposicao(Tb_Est_Composicao composicao)
        {
            if (composicao.IsNull() || !composicao.Itens.Any())
                return;

            // Each item takes its product id through Identificador, which must be loaded. The
            // projection is deferred until Composicao.Itens is enumerated.
            var itens = composicao.Itens.Select(c => 
                new ComposicaoItem(c.Identificador.Id_Estoque, c.Qtd_Item.ToDecimal()));
            Composicao = new Composicao(itens);
        }

        public int Id { get; private set; }
        public TipoProdutoEServico TipoProdutoServico { get; }
        public System.DateTime DataInclusao { get; private set; }
        public bool Ativo { get; private set; }
        public string CodigoInterno { get; private set; }
        public string CodigoBarra { get; private set; }
        public string Descricao { get; private set; }
        public string Caracteristica { get; private set; }
        public string Observacao { get; private set; }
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
        public Iat Iat { get; private set; }
        public Ippt Ippt { get; private set; }
        public int TipoDoItem { get; private set; }
        public decimal Quantidade { get; private set; }
        public decimal QuantidadeMinima { get; set; }
        public Composicao Composicao { get; set; }
        public IEnumerable<Seriais> Seriais { get; set; }
    }
}
