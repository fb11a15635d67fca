/*
 * Represents the stock of one grid cell, a row and column pair, whose contents are serial-numbered
 * entries held in the base item list. The constructor requires both row and column and derives the
 * barcode from the given code combined with them. Criar rebuilds a copy with the same barcode,
 * cells and Id from a new item sequence. Seriais and ValidarQuantidadeFaturar consider only serial
 * entries with positive quantity, while the additional-information text uses serials whose parent
 * reference equals this item's Id.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public class ItemEstoqueGradeSerial : ItemEstoqueBase, IItemEstoqueGrade
    {
        public ItemEstoqueGradeSerial(string codigoBarras, LinhaColuna coluna, LinhaColuna linha,
                                      IEnumerable<ItemEstoqueSerial> itens, ObjectId id = default(ObjectId))
            : base(itens, id)
        {
            AssertionConcern.AssertArgumentNotNull(coluna, string.Format(Resources.Messages.exception_NaoPodeSerNulo, "Coluna", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(linha, string.Format(Resources.Messages.exception_NaoPodeSerNulo, "Linha", GetType().Name));

            CodigoBarras = CodigoBarrasEx.Criar(codigoBarras, linha, coluna);
            Coluna = coluna;
            Linha = linha;
        }

        public virtual string CodigoBarras { get; protected set; }
        public virtual LinhaColuna Coluna { get; protected set; }
        public virtual LinhaColuna Linha { get; protected set; }

        public virtual IItemEstoqueGrade AtualizarCodigoBarras(string codigoBarras)
        {
            // Unlike the constructor, the value is stored as given and is not combined with row
            // and column; returning this allows chaining.
            CodigoBarras = codigoBarras;

            return this;
        }

        public virtual IEnumerable<ItemEstoqueSerial> Seriais => Lista.OfType<ItemEstoqueSerial>().Where(x => x.Quantidade > 0);

        public override string ObterInformacoesAdicionaisProduto()
        {
            List<ItemEstoqueSerial> listEstoqueSerial = Lista.Where(x => x.EstoqueReferenciaParent.Equals(Id)).OfType<ItemEstoqueSerial>().ToListEmptyWhenNull();

            string titulo;

            // One serial gives "Serial: " and two or more give "Seriais: ", but with zero serials
            // the next check returns an empty string.
            if (listEstoqueSerial.Count == 1)
                titulo = "Serial: ";
            else
                titulo = "Seriais: ";

            if (!listEstoqueSerial.Any())
                return string.Empty;

            // Only the first matching serial's code is printed. For example, column "P", row
            // "Azul" and serials A1 and A2 give "P-Azul: Seriais:  A1; ".
            return string.Format("{0}-{1}: {2} {3}; ",
                Coluna.Descricao,
                Linha.Descricao,
                titulo,
                listEstoqueSerial.FirstOrDefault(x => x.EstoqueReferenciaParent == Id)?.Codigo);
        }

        public override IItemEstoque Criar<T>(T value)
        {
            var itens = value as IEnumerable<IItemEstoque> ??
                Enumerable.Empty<ItemEstoqueSerial>();

            return new ItemEstoqueGradeSerial(CodigoBarras, Coluna, Linha, itens.OfType<ItemEstoqueSerial>(), Id);
        }

        public override string ToDescricao()
        {
            return string.Format(
                "{0} {1}", Linha.Descricao,
                Coluna.Descricao);
        }

        public virtual void ValidarQuantidadeFaturar(decimal estoqueMovimentacaoQuantidade,
                                                     bool podeVenderComSaldoNegativoMasQuantidadeSuficiente,
                                                     bool validarSaldo)
        {
            // Each serial with positive quantity validates the same requested quantity, and
            // serials at zero or below are skipped.
            foreach (var serial in Lista.OfType<ItemEstoqueSerial>()
                .Where(serial => serial.Quantidade > 0))
            {
                serial.ValidarQuantidadeFaturar(estoqueMovimentacaoQuantidade,
                                                podeVenderComSaldoNegativoMasQuantidadeSuficiente,
                                                validarSaldo);
            }
        }

        #region Constructors

        /// <summary>
        /// Leaves the barcode, row and column unset.
        /// </summary>
        public ItemEstoqueGradeSerial()
        {
        }

        #endregion Constructors
    }
}
