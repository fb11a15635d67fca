/*
 * Keeps stock as a set of lot items and, at construction, requires grade items across all lots to
 * have distinct barcodes, then registers those barcodes as search information. Copies made by
 * Criar keep the same Id, reset both limits to zero and keep only lot items. The sold-stock text
 * joins details from plain, grade and serial lot items, grouped in that order.
 */
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public class EstoqueLote : EstoqueBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EstoqueLote(decimal quantidadeMaxima, decimal quantidadeMinima, IEnumerable<IItemEstoqueLote> lotes, ObjectId id = new ObjectId())
            : base(quantidadeMaxima, quantidadeMinima, lotes, id)
        {
            var lista = lotes.ToListEmptyWhenNull();

            // With no lots there are no barcodes to check or index, so construction ends after the
            // base constructor has run.
            if (!lista.Any())
                return;

            var itensGrades = lista.OfType<ItemEstoqueLoteGrade>()
                .SelectMany(x => x.Lista).OfType<IItemEstoqueGrade>();

            // Barcodes are grouped across every grade lot, not just within one, so a repeat in two
            // different lots also counts; barcodes A, B, A give A a group of two and the assertion
            // fails.
            AssertionConcern.AssertArgumentFalse(itensGrades.Select(g => g.CodigoBarras).GroupBy(x => x).Any(x => x.Count() > 1), "Código de barras duplicado!");

            // This runs only after the duplicate check passes, so each barcode is registered once.
            AdicionarInformacaoPesquisa(itensGrades.Select(x => x.CodigoBarras));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EstoqueLote()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Atualizar(IEnumerable<LinhaColuna> linhasColunas)
        {
            // The row and column layout is stored only when some item is a grade lot; otherwise
            // the call leaves LinhasColunas unchanged.
            if (!Itens.Any(x => x is ItemEstoqueLoteGrade))
                return;

            LinhasColunas = linhasColunas.ToListEmptyWhenNull();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Estoque Criar<T>(T itemEstoque)
        {
            // A value that is not an item sequence gives an empty lot stock instead of an error;
            // items that are not lot items are dropped.
            var itensLote = itemEstoque as IEnumerable<IItemEstoque> ?? Enumerable.Empty<IItemEstoque>();
            return new EstoqueLote(0, 0, itensLote.OfType<IItemEstoqueLote>(), Id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override EstoqueMovimentacao ObterEstoqueMovimentacao(FatorConversao fatorConversao = null)
        {
            return new EstoqueBaseMovimentacao(this, fatorConversao);
        }
        public override string InformacaoEstoqueVendido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                IEnumerable<string> informacoesIsoladas, informacoesGrade, informacoesSerial;
                var informacoes = new List<string>();

                informacoesIsoladas = Lista.OfType<ItemEstoqueLote>().Select(x => x.ObterInformacoesAdicionaisProduto());
                informacoes.AddRange(informacoesIsoladas.ToListEmptyWhenNull());

                informacoesGrade = Lista.OfType<ItemEstoqueLoteGrade>().Select(x => x.ObterInformacoesAdicionaisProduto());
                informacoes.AddRange(informacoesGrade.ToListEmptyWhenNull());

                informacoesSerial = Lista.OfType<ItemEstoqueLoteSerial>().Select(x => x.ObterInformacoesAdicionaisProduto());
                informacoes.AddRange(informacoesSerial.ToListEmptyWhenNull());

                // Parts are separated by "; " with no trailing separator, so two parts x and y
                // give "x; y".
                return string.Join("; ", informacoes.ToArray());
            }
        }
    }
}
