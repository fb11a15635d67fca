/*
 * Extension that checks a movement's items for products whose stock is of lot, serial or grid type
 * but was imported with zero quantity. The three checks run in a fixed order: lot, serial, grid.
 * Each check either shows its own dialog listing the affected products or, when throwsException is
 * true, throws. In throwing mode the first failing check stops the later ones.
 */
using System;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public static class ItensImportacao
    {
        public static void VerificarProdutosImportados(this MovimentacaoDto dto, bool throwsException = false)
        {
            // Null, the MovimentacaoDtoNull type and movements with no items are skipped silently.
            if (HelperObject.IsNull(dto) || HelperObject.Is<MovimentacaoDtoNull>(dto) || !dto.Itens.Any())
            {
                return;
            }

            VerificarProdutosImportadosSemLote(dto, throwsException);
            VerificarProdutosImportadosSemSerial(dto, throwsException);
            VerificarProdutosImportadosSemGrade(dto, throwsException);
        }

        private static void VerificarProdutosImportadosSemLote(MovimentacaoDto dto, bool throwsException)
        {
            // An item counts only when its Estoque is an EstoqueLoteDto and that stock's
            // Quantidade is exactly zero.
            var itensSemLote = dto.Itens.Where(i => i.Estoque is EstoqueLoteDto && i.Estoque.Quantidade == 0)
                .ToListEmptyWhenNull();

            if (!itensSemLote.Any()) return;

            // Builds one line per item as code, dash, description; two items with codes 10 and 22
            // give "10 - desc\n22 - desc\n".
            var nomesItens = itensSemLote.Aggregate("", (current, itemDto) => current + string.Format("{0} - {1}\n", itemDto.ProdutoServico.CodigoInterno, itemDto.ProdutoServico.Descricao));

            var msg = string.Format("Os seguintes itens estão cadastrados com estoque do tipo 'Lote' porém foram importados sem informação de lote:\n{0}", nomesItens);

            if (throwsException)
            {
                // The thrown message adds a hint to fill in the stock data in the source movement,
                // and the caller receives it instead of the dialog.
                throw new Exception(msg + "\nInforme os dados do estoque na movimentação de origem.");
            }

            DialogoFactory.MostrarDialogoConfirma(msg);
        }

        private static void VerificarProdutosImportadosSemSerial(MovimentacaoDto dto, bool throwsException)
        {
            // Same rule as the lot check, matching EstoqueSerialDto.
            var itensSemSerial = dto.Itens.Where(i => i.Estoque is EstoqueSerialDto && i.Estoque.Quantidade == 0)
                .ToListEmptyWhenNull();

            if (!itensSemSerial.Any()) return;

            var nomesItens = itensSemSerial.Aggregate("", (current, itemDto) => current + string.Format("{0} - {1}\n", itemDto.ProdutoServico.CodigoInterno, itemDto.ProdutoServico.Descricao));

            var msg = string.Format("Os seguintes itens estão cadastrados com estoque do tipo 'Serial' porém foram importados sem informação de serial:\n{0}", nomesItens);

            if (throwsException)
            {
                throw new Exception(msg + "\nInforme os dados do estoque na movimentação de origem.");
            }

            DialogoFactory.MostrarDialogoConfirma(msg);
        }

        private static void VerificarProdutosImportadosSemGrade(MovimentacaoDto dto, bool throwsException)
        {
            // Same rule for EstoqueGradeDto; as the last check, in throwing mode it runs only when
            // the lot and serial checks passed.
            var itensSemGrade = dto.Itens.Where(i => i.Estoque is EstoqueGradeDto && i.Estoque.Quantidade == 0).ToListEmptyWhenNull();

            if (!itensSemGrade.Any()) return;

            var nomesItens = itensSemGrade.Aggregate("", (current, itemDto) => current + string.Format("{0} - {1}\n", itemDto.ProdutoServico.CodigoInterno, itemDto.ProdutoServico.Descricao));

            var msg = string.Format("Os seguintes itens estão cadastrados com estoque do tipo 'Grade' porém foram importados sem informação de grade:\n{0}", nomesItens);

            if (throwsException)
            {
                throw new Exception(msg + "\nInforme os dados do estoque na movimentação de origem.");
            }

            DialogoFactory.MostrarDialogoConfirma(msg);
        }

    }
}
