/*
 * Models a stock item tied to a row and column of a grid, with a barcode, a quantity summary line
 * and a two-stage stock check before invoicing. A fluent factory collects the row, column and
 * barcode, and builds the serial-tracked subtype when serials exist or are required.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public partial class ItemEstoqueGrade : ItemEstoque, IItemEstoqueGrade
    {
        public virtual string CodigoBarras { get; protected set; }
        public virtual LinhaColuna Coluna { get; protected set; }
        public virtual LinhaColuna Linha { get; protected set; }

        public virtual IItemEstoqueGrade AtualizarCodigoBarras(string codigoBarras)
        {
            CodigoBarras = codigoBarras;
            return this;
        }

        public override string ObterInformacoesAdicionaisProduto()
        {
            // Returns empty unless some quantity entry references this item's own Id.
            if (!Quantidades.Any(a => a.EstoqueReferencia == Id))
                return string.Empty;

            // Example: column "P", row "Azul" and quantity 3 give "P-Azul: 3.00; ", with
            // separators set by the current culture.
            var info = string.Format("{0}-{1}: ", Coluna.Descricao, Linha.Descricao);
            var qtd = "{0:n2}; ";
            var estoqueQuantidade = Quantidades.FirstOrDefault(a => a.EstoqueReferencia == Id);
            return info + string.Format(qtd, estoqueQuantidade?.Quantidade);
        }

        public override IItemEstoque Criar<T>(T value)
        {
            // Copies the barcode, row, column and Id into a new instance, and takes only the
            // quantity from value through ObterQuantidade.
            return new ItemEstoqueGrade(CodigoBarras, Coluna, Linha, ObterQuantidade(value), Id);
        }

        public override string ToDescricao()
        {
            return $"{Linha.Descricao} {Coluna.Descricao}";
        }

        /// <summary>
        /// Physical Quantidade is always checked first. The balance check applies only when
        /// validarSaldo is true and the flag is false. Example: Quantidade 5, QuantidadeSaldo 2 and
        /// solicitado 3 pass the first test, then throw the balance error.
        /// </summary>
        public virtual void ValidarQuantidadeFaturar(decimal solicitado, bool podeVenderComSaldoNegativoMasQuantidadeSuficiente, bool validarSaldo)
        {
            if (Quantidade < solicitado)
                throw new EstoqueInsuficienteException($"{ToDescricao()} estoque insuficiente. Solicitado: {solicitado:n4}. Disponível: {Quantidade:n4}");

            if (!validarSaldo || QuantidadeSaldo >= solicitado || podeVenderComSaldoNegativoMasQuantidadeSuficiente)
                return;

            throw new EstoqueInsuficienteException($"{ToDescricao()} quantidade saldo insuficiente. Solicitado: {solicitado:n4}. Disponível: {QuantidadeSaldo:n4}");
        }

        #region Construtores

        public ItemEstoqueGrade()
        {
        }

        #endregion Construtores
    }

    public class ItemEstoqueGradeFactory : ItemEstoqueBaseFactory<ItemEstoqueGradeFactory>
    {
        private LinhaColuna _linha;
        private LinhaColuna _coluna;
        private string _barras;

        public virtual ItemEstoqueGradeFactory SetarBarras(string barras)
        {
            _barras = barras;
            return this;
        }

        public virtual ItemEstoqueGradeFactory SetarColuna(LinhaColuna coluna)
        {
            _coluna = coluna;
            return this;
        }

        public virtual ItemEstoqueGradeFactory SetarLinha(LinhaColuna linha)
        {
            _linha = linha;
            return this;
        }

        public virtual IItemEstoqueGrade Criar()
        {
            // The serial subtype receives the serial list instead of Quantidade.
            return Seriais.Any() || UsaSerial
                ? new ItemEstoqueGradeSerial(_barras, _coluna, _linha, Seriais, Id)
                : (IItemEstoqueGrade)new ItemEstoqueGrade(_barras, _coluna, _linha, Quantidade, Id);
        }
    }
}
