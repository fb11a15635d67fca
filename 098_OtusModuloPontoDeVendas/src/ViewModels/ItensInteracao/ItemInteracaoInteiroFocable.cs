/*
 * Two integer interaction items. One holds only an int; the other also carries a ValorMinimo that
 * Build passes on but that no code here applies to Valor. Both clear their value to zero.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoInteiroFocusable : ItemInteracaoBase<ItemInteracaoInteiroFocusable, int>
    {
        #region Construtores

        public ItemInteracaoInteiroFocusable()
        {
        }

        public ItemInteracaoInteiroFocusable(string descricao, int valor) : base(descricao, valor)
        {
        }

        #endregion

        #region Metodos Logicos

        public override void Limpar()
        {
            // Zero is the cleared state; unlike the class below, this one does not override Build
            // here.
            Valor = 0;
        }

        #endregion
    }


    /// <summary>
    /// The minimum is stored but never compared with Valor. Limpar sets 0 regardless, so with
    /// ValorMinimo 1 the cleared value is 0.
    /// </summary>
    public class ItemInteracaoInteiroValorMinimoFocusable : ItemInteracaoBase<ItemInteracaoInteiroValorMinimoFocusable, int>
    {
        #region Construtores

        public ItemInteracaoInteiroValorMinimoFocusable()
        {
        }

        public ItemInteracaoInteiroValorMinimoFocusable(string descricao, int valor, int valorMinimo) : base(descricao, valor)
        {
            ValorMinimo = valorMinimo;
        }

        #endregion

        #region Propriedades

        public int ValorMinimo { get; set; }

        #endregion

        #region Fluents

        public ItemInteracaoInteiroValorMinimoFocusable ComValorMinimo(int valorMinimo)
        {
            ValorMinimo = valorMinimo;
            return this;
        }

        #endregion

        #region Metodos Logicos

        public override ItemInteracaoInteiroValorMinimoFocusable Build() => new ItemInteracaoInteiroValorMinimoFocusable(Descricao, Valor, ValorMinimo);

        public override void Limpar()
        {
            Valor = 0;
        }

        #endregion
    }
}
