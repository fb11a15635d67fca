/*
 * Builds ProdutoServico records from stock rows, holding the reference lookups once so every
 * conversion reuses them. Each call to AdicionarProdutosEServicos appends to the same list, so
 * passing the same rows twice duplicates them.
 */
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class ProdutoServicoLista {
        /// <summary>
        /// The four collections are stored as given and handed to every conversion. A deferred
        /// state-tax enumerable would be re-enumerated for each product searched.
        /// </summary>
        private readonly ILookup<int, TributacaoFederal> _tributacoesFederais;
        private readonly IEnumerable<TributacaoEstadual> _tributacoesEstaduais;
        private readonly ILookup<string, TUnidadeMedida> _unidadesMedidas;
        private readonly ILookup<string, TGrupoEstoque> _grupos;

        public ProdutoServicoLista(ILookup<int, TributacaoFederal> tributacoesFederais,
            IEnumerable<TributacaoEstadual> tributacoesEstaduais,
            ILookup<string, TUnidadeMedida> unidadesMedidas,
            ILookup<string, TGrupoEstoque> grupos) {
            ProdutosServicos = new List<ProdutoServico>();
            _tributacoesFederais = tributacoesFederais;
            _tributacoesEstaduais = tributacoesEstaduais;
            _unidadesMedidas = unidadesMedidas;
            _grupos = grupos;
        }

        public void AdicionarProdutosEServicos(IEnumerable<TEstoque> estoques) {
            foreach (TEstoque estoque in estoques) {
                var produtoServico = new ProdutoServico();
                produtoServico.SetarProdutoEServico(estoque, _grupos, _unidadesMedidas, _tributacoesFederais, _tributacoesEstaduais);
                ProdutosServicos.Add(produtoServico);
            }
        }

        /// <summary>
        /// Created empty in the constructor and grown only by AdicionarProdutosEServicos.
        /// </summary>
        public IList<ProdutoServico> ProdutosServicos { get; }
    }
}
