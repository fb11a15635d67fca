/*
 * Builds stock objects fluently: each setter stores a value or appends items and returns the same
 * instance so calls can be chained, and Criar then turns the collected state into one stock
 * object. The chosen TipoEstoque decides which item collection is used (grade items, lots or
 * serials), each passed with the maximum and minimum quantities. Any other type yields a plain
 * Estoque, the only variant that receives the quantity, the fractional-sale flag and the
 * composition quantity. Setters may be called in any order before Criar, and the Id inherited from
 * the base factory goes to every variant.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques {
    using System.Collections.Generic;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System.Linq;

    public class EstoqueFactory : EntityBaseFactory<EstoqueFactory> {
        /// <summary>
        /// These lists are filled only by the add and set methods and are never cleared, so
        /// repeated calls accumulate items.
        /// </summary>
        private readonly List<IItemEstoqueLote> _lotes;
        private readonly List<IItemEstoqueGrade> _produtosGrade;
        private readonly List<ItemEstoqueSerial> _seriais;
        /// <summary>
        /// Scalar values keep their defaults (zero, false, the default TipoEstoque) unless a setter
        /// is called before Criar.
        /// </summary>
        private decimal _quantidade;
        private TipoEstoque _tipoEstoque;
        private decimal _quantidadeMaxima;
        private decimal _quantidadeMinima;
        private bool _permiteVendaFracionada;
        private decimal _quantidadeParaMontarComposicao;

        public EstoqueFactory() {
            _lotes = new List<IItemEstoqueLote>();
            _produtosGrade = new List<IItemEstoqueGrade>();
            _seriais = new List<ItemEstoqueSerial>();
        }

        public virtual EstoqueFactory SetarLotes(IEnumerable<IItemEstoqueLote> lotes) {
            // A null argument becomes an empty list, and items are appended rather than replacing
            // earlier ones: calling this twice with two lots each leaves four lots.
            var lotesSet = (lotes ?? Enumerable.Empty<IItemEstoqueLote>()).ToList();

            if (!lotesSet.Any())
                return this;

            _lotes.AddRange(lotesSet);

            return this;
        }

        public virtual EstoqueFactory AdicionarLote(IItemEstoqueLote lote) {
            // A null lot is skipped without error, so the chain continues unchanged.
            if (HelperObject.IsNull(lote))
                return this;
            _lotes.Add(lote);
            return this;
        }

        public virtual EstoqueFactory AdicionarGrade(IItemEstoqueGrade grade) {
            if (HelperObject.IsNull(grade))
                return this;
            _produtosGrade.Add(grade);
            return this;
        }

        public virtual EstoqueFactory SetarGrades(IEnumerable<IItemEstoqueGrade> produtosGrade) {
            var setarGrades = (produtosGrade ?? Enumerable.Empty<IItemEstoqueGrade>()).ToList();

            if (!setarGrades.Any())
                return this;

            _produtosGrade.AddRange(setarGrades);

            return this;
        }

        public virtual EstoqueFactory SetarSeriais(IEnumerable<ItemEstoqueSerial> seriais) {
            var seriaisSet = (seriais ?? Enumerable.Empty<ItemEstoqueSerial>()).ToList();

            if (!seriaisSet.Any())
                return this;


            _seriais.AddRange(seriaisSet);

            return this;
        }

        public virtual EstoqueFactory SetarQuantidade(decimal quantidade) {
            _quantidade = quantidade;
            return this;
        }

        public virtual EstoqueFactory SetarQuantidadeMaxima(decimal quantidadeMaxima) {
            _quantidadeMaxima = quantidadeMaxima;
            return this;
        }

        public virtual EstoqueFactory SetarQuantidadeMinima(decimal quantidadeMinima) {
            _quantidadeMinima = quantidadeMinima;
            return this;
        }

        public virtual EstoqueFactory SetarTipo(TipoEstoque tipoEstoque) {
            _tipoEstoque = tipoEstoque;
            return this;
        }

        public virtual EstoqueFactory SetarPermiteVendaFracionada(bool permiteVendaFracionada) {
            _permiteVendaFracionada = permiteVendaFracionada;
            return this;
        }

        public virtual EstoqueFactory SetarQuantidadeParaMontarComposicao(decimal quantidadeParaMontarComposicao) {
            _quantidadeParaMontarComposicao = quantidadeParaMontarComposicao;
            return this;
        }

        public virtual Estoque Criar() {
            // Only Grade, Lote and Serial get a specialised type; every other value, including one
            // never set, falls to the default branch.
            switch (_tipoEstoque) {
                case TipoEstoque.Grade:
                    return new EstoqueGrade(_quantidadeMaxima, _quantidadeMinima, _produtosGrade, Id);
                case TipoEstoque.Lote:
                    return new EstoqueLote(_quantidadeMaxima, _quantidadeMinima, _lotes, Id);
                case TipoEstoque.Serial:
                    return new EstoqueSerial(_quantidadeMaxima, _quantidadeMinima, _seriais, Id);
                default:
                    var estoque = new Estoque(_quantidadeMaxima, _quantidadeMinima, _permiteVendaFracionada, _quantidade, Id);
                    // The composition quantity is applied after construction because the Estoque
                    // constructor used here does not take it.
                    estoque.SetarQuantidadeParaMontarComposicao(_quantidadeParaMontarComposicao);
                    return estoque;
            }
        }
    }
}
