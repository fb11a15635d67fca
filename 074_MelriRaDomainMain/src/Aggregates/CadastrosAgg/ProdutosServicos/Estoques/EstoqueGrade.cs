/*
 * Stock kept per grade item: it rejects duplicate barcodes when built and registers every barcode
 * as search information. It can rebuild itself from a generic item collection and summarise its
 * sold items as one string.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques {
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using System.Collections.Generic;
    using System.Linq;
    using MongoDB.Bson;

    public class EstoqueGrade : EstoqueBase {

        public EstoqueGrade() {
        }

        public EstoqueGrade(decimal quantidadeMaxima, decimal quantidadeMinima, IEnumerable<IItemEstoqueGrade> grades, ObjectId id = new ObjectId()) : base(quantidadeMaxima, quantidadeMinima, grades, id) {
            // The base constructor has already received the raw argument; here null becomes an
            // empty list so the checks below can run.
            var grades2= (grades ?? Enumerable.Empty<IItemEstoqueGrade>()).ToList();

            // Barcodes are grouped by value: codes A, B, A give a group A with count 2, so the
            // check fails with the duplicate message.
            AssertionConcern.AssertArgumentFalse(grades2.Select(g => g.CodigoBarras).GroupBy(x => x).Any(x => x.Count() > 1), "Código de barras duplicado!");

            AdicionarInformacaoPesquisa(grades2.Select(g => g.CodigoBarras));
        }

        public override void Atualizar(IEnumerable<LinhaColuna> linhasColunas) {
            LinhasColunas = linhasColunas.ToListEmptyWhenNull();
        }

        public override Estoque Criar<T>(T itemEstoque) {
            // A value that is not a sequence of IItemEstoque gives an empty stock; only grade
            // items are kept, limits are set to zero and the Id is reused.
            var itensEstoque = (itemEstoque as IEnumerable<IItemEstoque>) ?? Enumerable.Empty<IItemEstoque>();

            return new EstoqueGrade(decimal.Zero, decimal.Zero, itensEstoque.OfType<IItemEstoqueGrade>(), Id);
        }

        public override string InformacaoEstoqueVendido {
            get {
                var serial = Lista.OfType<ItemEstoqueGradeSerial>().Select(g => g.ObterInformacoesAdicionaisProduto());
                var lote = Lista.OfType<ItemEstoqueGrade>().Select(g => g.ObterInformacoesAdicionaisProduto());
                // Serial-grade texts come first, then plain grade texts, joined with no separator.
                var ipe = serial.Aggregate("", (current, s) => current + s);
                return lote.Aggregate(ipe, (current, s ) => current + s);
            }
        }
    }
}
