/*
 * Holds one payment line of a printed sale record: a description, an amount and a typed amount. It
 * can be filled through the two-argument constructor or through the chain Criar, ComDescricao,
 * ComValor, ComValorDigitado and Build, where each Com method changes the same object and returns
 * it.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.RegistroVenda
{
    public class ItemPagamentoRegistroVendaImpresso
    {
        #region Construtors

        public ItemPagamentoRegistroVendaImpresso()
        {

        }

        /// <summary>
        /// ValorDigitado is not a parameter here, so it stays 0 unless set afterwards.
        /// </summary>
        public ItemPagamentoRegistroVendaImpresso(string descricao, decimal valor)
        {
            this.Descricao = descricao;
            this.Valor = valor;
        }
        #endregion

        #region Builder

        public static ItemPagamentoRegistroVendaImpresso Criar()
        {
            return new ItemPagamentoRegistroVendaImpresso();
        }

        public virtual ItemPagamentoRegistroVendaImpresso ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this;
        }

        public virtual ItemPagamentoRegistroVendaImpresso ComValor(decimal valor)
        {
            this.Valor = valor;
            return this;
        }

        public virtual ItemPagamentoRegistroVendaImpresso ComValorDigitado(decimal valorDigitado)
        {
            this.ValorDigitado = valorDigitado;
            return this;
        }

        /// <summary>
        /// Returns a separate new instance. Because the constructor covers only Descricao and
        /// Valor, ValorDigitado is copied through the initializer.
        /// </summary>
        public virtual ItemPagamentoRegistroVendaImpresso Build()
        {
            return new ItemPagamentoRegistroVendaImpresso(Descricao,Valor) { ValorDigitado = ValorDigitado };
        }

        #endregion

        public virtual string Descricao { get; set; }
        public virtual decimal Valor { get; set; }
        public virtual decimal ValorDigitado { get; set; }
    }
}
