/*
 * Collects ProdutoServico items from Estoque records, holding the reference lookups given once to
 * the constructor and reusing them for every record converted.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.IxdeTor.Objects
{
    public class ProdutoServicoLista
    {
        private readonly ILookup<int, TributacaoFederal> _tributacoesFederais;
        private readonly IEnumerable<TributacaoEstadual> _tributacoesEstaduais;
        private readonly ILookup<string, Medida> _unidadesMedidas;
        private readonly ILookup<string, Grupo> _grupos;

        /// <summary>
        /// The list starts empty and is only appended to, so repeated AdicionarProdutosEServicos
        /// calls accumulate entries, including repeats of the same record.
        /// </summary>
        public IList<ProdutoServico> ProdutosServicos { get; }

        public ProdutoServicoLista(ILookup<int, TributacaoFederal> tributacoesFederais,
                                   IEnumerable<TributacaoEstadual> tributacoesEstaduais,
                                   ILookup<string, Medida> unidadesMedidas,
                                   ILookup<string, Grupo> grupos)
        {
            ProdutosServicos = new List<ProdutoServico>();
            _tributacoesFederais = tributacoesFederais;
            _tributacoesEstaduais = tributacoesEstaduais;
            _unidadesMedidas = unidadesMedidas;
            _grupos = grupos;
        }

        public void AdicionarProdutosEServicos(IEnumerable<Estoque> estoques)
        {
            // Records are mapped and added in the order the sequence yields them.
            foreach (var estoque in estoques)
            {
                var produtoServico = new ProdutoServico();

                // The argument order differs from the constructor's: groups come before units of
                // measure, then federal and state taxations.
                produtoServico.SetarProdutoEServico(estoque, _grupos, _unidadesMedidas, _tributacoesFederais,
                    _tributacoesEstaduais);

                ProdutosServicos.Add(produtoServico);
            }
        }
    }
}
