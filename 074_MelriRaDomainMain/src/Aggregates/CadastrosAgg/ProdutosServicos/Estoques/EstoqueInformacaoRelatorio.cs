/*
 * Renders stock contents as indented plain-text reports with Portuguese labels, for a stock
 * record, a stock movement or an internal physical-stock movement item. Each public entry point
 * gathers the items, then runs three renderers in order (serials, grades, lots), passing the text
 * built so far into the next one, and finally trims one trailing newline. The grade and lot
 * renderers keep the incoming text only when they have nothing to print; otherwise their output
 * replaces it. Indentation is built from Espaco, four spaces per level.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public static class EstoqueInformacaoRelatorio
    {
        /// <summary>
        /// The stock is converted with To to each specialised type in turn, and each step checks
        /// IsNull on its converted value: the serial step then yields an empty string, while the
        /// grade and lot steps hand the current text on unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToTextRelatorio(this Estoque estoque)
        {
            var retorno = estoque.To<EstoqueSerial>().SeriaisToText();
            retorno = estoque.To<EstoqueGrade>().GradesToText(retorno);
            retorno = estoque.To<EstoqueLote>().LotesToText(retorno);
            return retorno.RemoverUltimaQuebraLinha();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string SeriaisToText(this EstoqueSerial estoqueSerial)
        {
            // A null serial stock gives an empty string, so later steps start from empty text.
            return estoqueSerial.IsNull() ? string.Empty : estoqueSerial.Seriais.ToTextSeriais();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ToTextSeriais(this IEnumerable<ItemEstoqueSerial> itensEstoqueSerial)
        {
            // An empty sequence yields an empty string, so no "Seriais:" header is printed.
            if (!itensEstoqueSerial.ToListEmptyWhenNull().Any())
                return string.Empty;

            // Codes "A1" and "B2" produce "Seriais:\n    A1\n    B2", with no trailing newline.
            var seriais = itensEstoqueSerial.Select(s => $"{Espaco}{s.Codigo}").ToList();

            return !seriais.Any()
                ? string.Empty
                : $"Seriais:\n{string.Join("\n", seriais)}";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GradesToText(this EstoqueBase estoque, string texto)
        {
            if (estoque.IsNull())
                return texto;

            // If no item in Lista has a positive quantity, the result is an empty string and the
            // incoming text is dropped too. Positive items that are not IItemEstoqueGrade are
            // removed by OfType, and if none remain, ToTextGrades returns the incoming text.
            texto = estoque.Lista.Any(l => l.Quantidade > 0)
                ? estoque.Lista.Where(y => y.Quantidade > 0).OfType<IItemEstoqueGrade>().ToTextGrades(texto) 
                : string.Empty;

            return texto;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ToTextGrades(this IEnumerable<IItemEstoqueGrade> itensEstoqueGrade, string texto)
        {
            if (!itensEstoqueGrade.ToListEmptyWhenNull().Any())
                return texto;

            // The aggregate is seeded with the "Grades: \n" header rather than with texto, so
            // whenever any grade item exists the earlier text is replaced by this block.
            texto = itensEstoqueGrade
                .Select(itemEstoqueGrade =>
                {
                    // Each entry starts with the row and column descriptions, such as "    M -
                    // Azul:".
                    var retorno = $"{Espaco}{itemEstoqueGrade.Linha.Descricao} - {itemEstoqueGrade.Coluna.Descricao}:";

                    // A serial grade item with at least one serial lists its codes at three indent
                    // levels instead of a quantity. With no serials it falls through to the
                    // quantity line.
                    if (itemEstoqueGrade is ItemEstoqueGradeSerial)
                    {
                        var seriais = itemEstoqueGrade.To<ItemEstoqueGradeSerial>()
                            .Seriais.Select(s => $"{Espaco}{Espaco}{Espaco}{s.Codigo}");

                        if (seriais.Any())
                            return $"{retorno}\n{Espaco}{Espaco}Seriais:\n{string.Join("\n", seriais)} \n";
                    }

                    // The n format adds group separators and the culture's decimal digits.
                    return $"{retorno} Qtd: {itemEstoqueGrade.Quantidade:n} \n";
                })
                .Aggregate("Grades: \n", (current, s) => current + s);

            return texto;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string LotesToText(this EstoqueBase estoque, string texto)
        {
            if (estoque.IsNull())
                return texto;

            // Same rule as for grades: no positive quantity empties the text, while positive items
            // with no lot type pass the incoming text through.
            texto = estoque.Lista.Any(l => l.Quantidade > 0)
                ? estoque.Lista.Where(y => y.Quantidade > 0).OfType<IItemEstoqueLote>().ToTextLotes(texto) 
                : string.Empty;

            return texto;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ToTextLotes(this IEnumerable<IItemEstoqueLote> itensEstoqueLote, string texto)
        {
            if (!itensEstoqueLote.ToListEmptyWhenNull().Any())
                return texto;

            texto = itensEstoqueLote
                .Select(itemEstoqueLote =>
                {
                    // The lot number is quoted and both dates are printed as dd/MM/yyyy.
                    var retorno = $"{Espaco}Número do lote: '{itemEstoqueLote.Numero}'\n";
                    retorno += $"{Espaco}Data de fabricação: {itemEstoqueLote.DataFabricacao:dd/MM/yyyy}\n";
                    retorno += $"{Espaco}Data de validade: {itemEstoqueLote.DataValidade:dd/MM/yyyy}";

                    // Lot kinds are tested in order (serial, then grade, then plain), so a serial
                    // lot that has serials never reaches the later branches.
                    if (itemEstoqueLote is ItemEstoqueLoteSerial)
                    {
                        var seriais = itemEstoqueLote.To<ItemEstoqueLoteSerial>().Seriais
                            .Select(s => $"{Espaco}{Espaco}{Espaco}{Espaco}{s.Codigo}");

                        if (seriais.Any())
                            return $"{retorno} \n{Espaco}{Espaco}Seriais:\n{string.Join("\n", seriais)} \n";
                    }

                    if (itemEstoqueLote is ItemEstoqueLoteGrade)
                    {
                        // Nested grades keep only positive quantities, sit one level deeper than
                        // top-level grades under their own header, and an empty filter still
                        // yields that header alone.
                        var grades = itemEstoqueLote.To<ItemEstoqueLoteGrade>().Lista.Where(l => l.Quantidade > 0).OfType<IItemEstoqueGrade>()
                            .Select(i =>
                            {
                                var linha = $"{Espaco}{Espaco}{i.Linha.Descricao} - {i.Coluna.Descricao}:";

                                if (i is ItemEstoqueGradeSerial)
                                {
                                    var seriais = i.To<ItemEstoqueGradeSerial>().Seriais
                                        .Select(s => $"{Espaco}{Espaco}{Espaco}{Espaco}{s.Codigo}");

                                    if (seriais.Any())
                                        return $"{linha}\n{Espaco}{Espaco}{Espaco}Seriais:\n{string.Join("\n", seriais)} \n";
                                }

                                return $"{linha} Qtd: {i.Quantidade:n} \n";
                            })
                            .Aggregate($"{Espaco}{Espaco}Grades: \n", (current, s) => current + s);

                        return $"{retorno} \n{grades}";
                    }

                    // Plain lots print the raw quantity without the n format.
                    return $"{retorno}\n{Espaco}{Espaco}Qtd: {itemEstoqueLote.Quantidade}\n";
                })
                .Aggregate("Lotes: \n", (current, s) => current + s);

            return texto;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToTextRelatorio(this EstoqueMovimentacao estoque)
        {
            // Delegates after converting to EstoqueBaseMovimentacao; MovimentacaoToText handles
            // the null case.
            return estoque.To<EstoqueBaseMovimentacao>().MovimentacaoToText();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToTextRelatorio(this EstoqueFisicoMovimentacaoInternaItem estoqueFisicoMovimentacaoInternaItem)
        {
            // A null item or a zero quantity yields an empty report. Otherwise ItensEstoque is
            // rendered without any positive-quantity filter.
            if (estoqueFisicoMovimentacaoInternaItem.IsNull() || estoqueFisicoMovimentacaoInternaItem.Quantidade == 0)
                return string.Empty;

            var itensEstoque = estoqueFisicoMovimentacaoInternaItem.ItensEstoque;

            var retorno = itensEstoque.OfType<ItemEstoqueSerial>().ToTextSeriais();
            retorno = itensEstoque.OfType<IItemEstoqueGrade>().ToTextGrades(retorno);
            retorno = itensEstoque.OfType<IItemEstoqueLote>().ToTextLotes(retorno);

            return retorno.RemoverUltimaQuebraLinha();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string MovimentacaoToText(this EstoqueBaseMovimentacao estoqueMovimentacao)
        {
            if (estoqueMovimentacao.IsNull())
            {
                return string.Empty;
            }
            // The Where is lazy, so each OfType pass below filters the items on positive quantity
            // again.
            var itens = estoqueMovimentacao.Itens.Where(y => y.Quantidade > 0);

            var retorno = itens.OfType<ItemEstoqueSerial>().ToTextSeriais();
                retorno = itens.OfType<IItemEstoqueGrade>().ToTextGrades(retorno);
                retorno = itens.OfType<IItemEstoqueLote>().ToTextLotes(retorno);

            return retorno.RemoverUltimaQuebraLinha();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string RemoverUltimaQuebraLinha(this string texto)
        {
            // Only one newline is removed, so a block ending " \n" comes back ending with the
            // space.
            if (HelperString.CopiarTextoDaDireitaParaEsquerda(texto, 1) == "\n")
            {
                return HelperString.CopiarTexto(texto, texto.Length - 1);
            }

            return texto;
        }
        /// <summary>
        /// Four spaces form one indent level; callers repeat it to nest deeper.
        /// </summary>
        public static string Espaco
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return "    ";
            }
        }
    }
}
