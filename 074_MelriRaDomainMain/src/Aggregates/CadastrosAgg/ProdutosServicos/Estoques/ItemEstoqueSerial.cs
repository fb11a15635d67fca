/*
 * Stock item identified by a serial code, which serves as its description and extra product
 * information, with a check before it is invoiced.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques {
    using MelriRa.Infrastructure.Crosscutting.Exceptions;

    public partial class ItemEstoqueSerial : ItemEstoque {
        public virtual string Codigo { get; protected set; }

        public ItemEstoqueSerial() {
        }

        public override string ObterInformacoesAdicionaisProduto() {
            return Codigo;
        }

        public override IItemEstoque Criar<T>(T value) {
            // The new item is built from this item's code and Id.
            return new ItemEstoqueSerial(Codigo, Id);
        }

        public override string ToDescricao() {
            return string.Format("Serial {0}", Codigo);
        }

        public virtual void ValidarQuantidadeFaturar(decimal solicitado, bool podeVenderComSaldoNegativoMasQuantidadeSuficiente, bool validarSaldo) {
            // A serial with zero or negative quantity is always unavailable; a negative balance is
            // rejected only when balance checking is on and negative-balance selling is not
            // allowed, e.g. Quantidade 1, QuantidadeSaldo -1, validarSaldo true and the flag false
            // throws.
            if (Quantidade <= decimal.Zero)
                throw new EstoqueInsuficienteException(string.Format("{0} indisponível.", ToDescricao()));
            if (validarSaldo && QuantidadeSaldo < decimal.Zero && !podeVenderComSaldoNegativoMasQuantidadeSuficiente)
                throw new EstoqueInsuficienteException(string.Format("{0} indisponível.", ToDescricao()));
        }
    }
}
