/*
 * Interaction item wrapping an InteracaoComando<decimal> plus a read-only flag. The flag comes
 * from the constructor or from ComSomenteLeitura, and Build carries the description, value and
 * flag into a new item.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using XamlFilter.View;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoButtonDecimal : ItemInteracaoBase<ItemInteracaoButtonDecimal, InteracaoComando<decimal>>
    {
        #region Construtores

        public ItemInteracaoButtonDecimal() { }

        public ItemInteracaoButtonDecimal(string descricao, InteracaoComando<decimal> valor, bool somenteLeitura = false) : base(descricao, valor)
        {
            SomenteLeitura = somenteLeitura;
        }

        #endregion

        #region Propriedades

        public bool SomenteLeitura { get; set; }

        #endregion

        #region Fluents

        public ItemInteracaoButtonDecimal ComSomenteLeitura(bool somenteLeitura)
        {
            SomenteLeitura = somenteLeitura;
            return this;
        }

        #endregion

        #region Metodos Logicos

        public override void Limpar()
        {
            // The wrapped object is cleared in place, with the delegate supplying zero as its
            // reset value, rather than Valor being replaced.
            Valor.Limpar(() => decimal.Zero);
        }

        public override ItemInteracaoButtonDecimal Build() => new ItemInteracaoButtonDecimal(Descricao, Valor, SomenteLeitura);

        #endregion
    }
}
