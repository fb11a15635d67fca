/*
 * Holds one account's twelve monthly values for a yearly cash-flow view, filled through a fluent
 * chain. Criar returns an empty instance, and each Com method sets one property and returns the
 * same object. Build ends the chain by returning that object unchanged. Values start at zero, so
 * any month never set reads as 0. ContaReferencia is a string here rather than an ObjectId.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta
{
    /// <summary>
    /// A plain class with no base type or collection attribute, unlike SaldoConta, so nothing here
    /// gives it an Id.
    /// </summary>
    public class SaldoContaFluxoCaixaAnual
    {
        #region Construtores

        public SaldoContaFluxoCaixaAnual()
        {
        }

        #endregion

        #region Propriedades
        
        /// <summary>
        /// This is the only property with a public setter; the others can be set from outside only
        /// through the Com methods.
        /// </summary>
        public virtual string ContaReferencia { get; set; }
        public virtual string ContaDescricao { get; protected set; }
        /// <summary>
        /// Each decimal month total defaults to 0m when the matching Com call is skipped.
        /// </summary>
        public virtual decimal ValorJaneiro { get; protected set; }
        public virtual decimal ValorFevereiro { get; protected set; }
        public virtual decimal ValorMarco { get; protected set; }
        public virtual decimal ValorAbril { get; protected set; }
        public virtual decimal ValorMaio { get; protected set; }
        public virtual decimal ValorJunho { get; protected set; }
        public virtual decimal ValorJulho { get; protected set; }
        public virtual decimal ValorAgosto { get; protected set; }
        public virtual decimal ValorSetembro { get; protected set; }
        public virtual decimal ValorOutubro { get; protected set; }
        public virtual decimal ValorNovembro { get; protected set; }
        public virtual decimal ValorDezembro { get; protected set; }
        
        #endregion
        
        #region Métodos

        /// <summary>
        /// Same as calling the public constructor; it only gives the chain a static starting point.
        /// </summary>
        public static SaldoContaFluxoCaixaAnual Criar()
        {
            return new SaldoContaFluxoCaixaAnual();
        }
        
        /// <summary>
        /// Returns this rather than a copy, so every step of a chain mutates one shared instance.
        /// </summary>
        public virtual SaldoContaFluxoCaixaAnual ComContaReferencia(string contaReferencia)
        {
            ContaReferencia = contaReferencia;
            return this;
        }

        public virtual SaldoContaFluxoCaixaAnual ComContaDescricao(string contaDescricao)
        {
            ContaDescricao = contaDescricao;
            return this;
        }

        /// <summary>
        /// The month setters do no checks: negative, zero or repeated values are accepted, and the
        /// last call for a month wins.
        /// </summary>
        public virtual SaldoContaFluxoCaixaAnual ComValorJaneiro(decimal valorJaneiro)
        {
            ValorJaneiro = valorJaneiro;
            return this;
        }

        public virtual SaldoContaFluxoCaixaAnual ComValorFevereiro(decimal valorFevereiro)
        {
            ValorFevereiro = valorFevereiro;
            return this;
        }

        public virtual SaldoContaFluxoCaixaAnual ComValorMarco(decimal valorMarco)
        {
            ValorMarco = valorMarco;
            return this;
        }

        public virtual SaldoContaFluxoCaixaAnual ComValorAbril(decimal valorAbril)
        {
            ValorAbril = valorAbril;
            return this;
        }

        public virtual SaldoContaFluxoCaixaAnual ComValorMaio(decimal valorMaio)
        {
            ValorMaio = valorMaio;
            return this;
        }

        public virtual SaldoContaFluxoCaixaAnual ComValorJunho(decimal valorJunho)
        {
            ValorJunho = valorJunho;
            return this;
        }

        public virtual SaldoContaFluxoCaixaAnual ComValorJulho(decimal valorJulho)
        {
            ValorJulho = valorJulho;
            return this;
        }

        public virtual SaldoContaFluxoCaixaAnual ComValorAgosto(decimal valorAgosto)
        {
            ValorAgosto = valorAgosto;
            return this;
        }

        public virtual SaldoContaFluxoCaixaAnual ComValorSetembro(decimal valorSetembro)
        {
            ValorSetembro = valorSetembro;
            return this;
        }

        public virtual SaldoContaFluxoCaixaAnual ComValorOutubro(decimal valorOutubro)
        {
            ValorOutubro = valorOutubro;
            return this;
        }

        public virtual SaldoContaFluxoCaixaAnual ComValorNovembro(decimal valorNovembro)
        {
            ValorNovembro = valorNovembro;
            return this;
        }

        public virtual SaldoContaFluxoCaixaAnual ComValorDezembro(decimal valorDezembro)
        {
            ValorDezembro = valorDezembro;
            return this;
        }

        /// <summary>
        /// Performs no validation or copying; for example, Criar().ComValorMarco(10m).Build()
        /// yields an object with ValorMarco 10 and the other eleven months 0.
        /// </summary>
        public virtual SaldoContaFluxoCaixaAnual Build()
        {
            return this;
        }
        
        #endregion
    }
}
