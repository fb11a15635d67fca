/*
 * Builds a read-only report view of one physical stock quantity: a description, a report text, the
 * current quantity and its history entries. The history overload keeps only the items that
 * reference the quantity's Id and converts each one. Entries that share a Chave are merged, and
 * the result is ordered by Data. All fields are set once through the private constructor.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico 
{
    public class QuantidadeEstoqueFisico
    {
        private readonly string _estoqueFisico;
        private readonly string _informacao;
        private readonly decimal _quantidade;
        private readonly IEnumerable<HistoricoQuantidadeEstoqueFisico> _historicos;

        public static QuantidadeEstoqueFisico Criar(
            EstoqueFisicoQuantidade estoqueFisicoQuantidade,
            IEnumerable<EstoqueFisicoQuantidadeItem> historicos,
            IEnumerable<Movimentacao> movimentacoes,
            IEnumerable<OrdemProducao> ordensProducao,
            IEnumerable<EstoqueFisicoMovimentacaoInterna> movimentacaoInternas)
        {
            var hist = new List<HistoricoQuantidadeEstoqueFisico>();

            // Items that belong to other quantity records are skipped, so an empty match yields an
            // empty history.
            foreach(var item in historicos.Where(o => o.EstoqueFisicoQuantidadeReferencia.Equals(estoqueFisicoQuantidade.Id)))
            {
                var retorno = HistoricoQuantidadeEstoqueFisico.Criar(item, movimentacoes, ordensProducao, movimentacaoInternas);

                // Entries with the same Chave are folded into the first one through
                // SomarQuantidade. For example, three items where two share a key produce two
                // entries.
                if (hist.Any(x => x.Chave == retorno.Chave))
                    hist.FirstOrDefault(x => x.Chave == retorno.Chave).SomarQuantidade(retorno.Quantidade);
                else
                    hist.Add(retorno);
            }

            // Quantidade comes from Estoque.Quantidade, not from the history sums. OrderBy is
            // deferred, so the list is re-sorted each time Historicos is enumerated.
            return new QuantidadeEstoqueFisico(estoqueFisicoQuantidade.EstoqueFisico.Descricao, estoqueFisicoQuantidade.ToTextRelatorio, estoqueFisicoQuantidade.Estoque.Quantidade, hist.OrderBy(x => x.Data));
        }

        /// <summary>
        /// Used when no history is needed. Historicos is empty rather than null.
        /// </summary>
        public static QuantidadeEstoqueFisico Criar(EstoqueFisicoQuantidade estoqueFisicoQuantidade)
        {
            return new QuantidadeEstoqueFisico(estoqueFisicoQuantidade.EstoqueFisico.Descricao, estoqueFisicoQuantidade.ToTextRelatorio, estoqueFisicoQuantidade.Estoque.Quantidade, Enumerable.Empty<HistoricoQuantidadeEstoqueFisico>());
        }

        private QuantidadeEstoqueFisico(string estoqueFisico, string informacao, decimal quantidade, IEnumerable<HistoricoQuantidadeEstoqueFisico> historicos)
        {
            _estoqueFisico = estoqueFisico;
            _informacao = informacao;
            _quantidade = quantidade;
            _historicos = historicos;
        }

        /// <summary>
        /// Fields stay at their defaults here: null strings, zero quantity and a null Historicos.
        /// </summary>
        public QuantidadeEstoqueFisico()
        {
        }

        public virtual string EstoqueFisico { get { return _estoqueFisico; } }

        public virtual string Informacao { get { return _informacao; } }

        public virtual decimal Quantidade { get { return _quantidade; } }

        public virtual IEnumerable<HistoricoQuantidadeEstoqueFisico> Historicos { get { return _historicos; } }
    }
}
