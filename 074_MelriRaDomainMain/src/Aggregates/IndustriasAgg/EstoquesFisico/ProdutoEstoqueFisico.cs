/*
 * Builds a per-product view of physical stock. Each Criar overload turns EstoqueFisicoQuantidade
 * records into QuantidadeEstoqueFisico entries and pairs them with one product's code, barcode and
 * description. The longer overload also passes history items, movements, production orders and
 * internal movements along to each entry. All values are set at construction and exposed through
 * read-only properties.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico {
    public class ProdutoEstoqueFisico {
        /// <summary>
        /// Only the first item's Produto is read, so the items are expected to share one product:
        /// three quantities for product X give X's data and three entries. An empty sequence makes
        /// FirstOrDefault return null, and reading Produto then throws.
        /// </summary>
        public static ProdutoEstoqueFisico Criar(IEnumerable<EstoqueFisicoQuantidade> itens) {
            return new ProdutoEstoqueFisico(
                itens.FirstOrDefault().Produto, (itens.Select(QuantidadeEstoqueFisico.Criar).ToListEmptyWhenNull()));
        }

        /// <summary>
        /// Every item receives the same full historicos, movimentacoes, ordensProducao and
        /// movimentacaoInternas sequences; nothing is filtered here.
        /// </summary>
        public static ProdutoEstoqueFisico Criar(IEnumerable<EstoqueFisicoQuantidade> itens, IEnumerable<EstoqueFisicoQuantidadeItem> historicos, IEnumerable<Movimentacao> movimentacoes, IEnumerable<OrdemProducao> ordensProducao, IEnumerable<EstoqueFisicoMovimentacaoInterna> movimentacaoInternas) {
            return new ProdutoEstoqueFisico(
                itens.FirstOrDefault().Produto, 
                (itens.Select(x => QuantidadeEstoqueFisico.Criar(x, historicos, movimentacoes, ordensProducao, movimentacaoInternas)).ToListEmptyWhenNull())
            );
        }

        readonly string codigoInterno;
        readonly string codigoBarras;
        readonly string descricao;
        readonly IEnumerable<QuantidadeEstoqueFisico> quantidadesEstoqueFisico;

        /// <summary>
        /// Copies the three product strings, so the Produto object itself is not kept.
        /// </summary>
        ProdutoEstoqueFisico(Produto produto, IEnumerable<QuantidadeEstoqueFisico> quantidadesEstoqueFisico) {
            this.codigoInterno = produto.CodigoInterno;
            this.codigoBarras = produto.CodigoBarras;
            this.descricao = produto.Descricao;
            this.quantidadesEstoqueFisico = quantidadesEstoqueFisico;
        }

        public virtual string CodigoInterno {
            get { return this.codigoInterno; }
        }

        public virtual string CodigoBarras {
            get { return this.codigoBarras; }
        }

        public virtual string Descricao {
            get { return this.descricao; }
        }

        public virtual IEnumerable<QuantidadeEstoqueFisico> QuantidadesEstoqueFisico {
            get { return this.quantidadesEstoqueFisico; }
        }

         public ProdutoEstoqueFisico() {
        }
    }
}
