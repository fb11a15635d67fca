/*
 * Builds the output list of products and services from stock rows, sharing one set of state tax
 * groups and one unit-of-measure lookup across every row. Each row becomes a new ProdutoServico
 * that is appended in input order.
 */
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class ProdutoServicoLista
    {
        private readonly IEnumerable<TributacaoEstadual> _tributacoesEstaduais;
        private readonly ILookup<string, Tb_Uni_Medida> _unidadesMedidas;
        public ProdutoServicoLista(IEnumerable<TributacaoEstadual> tributacoesEstaduais, ILookup<string, Tb_Uni_Medida> unidadesMedidas)
        {
            ProdutosServicos = new List<ProdutoServico>();
            _tributacoesEstaduais = tributacoesEstaduais;
            _unidadesMedidas = unidadesMedidas;
        }

        /// <summary>
        /// Each call appends to the existing list without clearing or deduplicating, so passing the
        /// same rows twice yields duplicates.
        /// </summary>
        public void AdicionarProdutosEServicos(IEnumerable<Tb_Estoque> estoques)
        {
            foreach (var estoque in estoques)
            {
                var produtoServico = new ProdutoServico();
                produtoServico.SetarProdutoEServico(estoque, _unidadesMedidas, _tributacoesEstaduais);
                ProdutosServicos.Add(produtoServico);
            }
        }

        public IList<ProdutoServico> ProdutosServicos { get; }
    }
}
