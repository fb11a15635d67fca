using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    /// <summary>
    /// Class Rede
    /// </summary>
    /// <since>03/03/2014</since>
    public class Rede
    {
        /// <summary>
        /// Taxas
        /// </summary>
        /// <value>The taxas.</value>
        public virtual IEnumerable<Taxa> Taxas { get; protected set; }
        /// <summary>
        /// Carteira digital
        /// </summary>
        /// <value>The carteira digital.</value>
        public virtual bool CarteiraDigital { get; protected set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is credito.
        /// </summary>
        /// <value><c>true</c> if this instance is credito; otherwise, <c>false</c>.</value>
        public virtual bool IsCredito { get; protected set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is debito.
        /// </summary>
        /// <value><c>true</c> if this instance is debito; otherwise, <c>false</c>.</value>
        public virtual bool IsDebito { get; protected set; }
        /// <summary>
        /// Descrição
        /// </summary>
        /// <value>The descrição.</value>
        public virtual string Descricao { get; protected set; }

        /// <summary>
        /// Para utilização do NHibernate
        /// </summary>
        private Rede() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Rede" /> class.
        /// </summary>
        /// <param name="carteiraDigital">if set to <c>true</c> [carteira digital].</param>
        /// <param name="descricao">The descricao.</param>
        /// <param name="taxas">The taxas.</param>
        /// <param name="isCredito">if set to <c>true</c> is for credito.</param>
        /// <param name="isDebito">if set to <c>true</c> is for debito.</param>
        private Rede(bool carteiraDigital, string descricao, IEnumerable<Taxa> taxas, bool isCredito, bool isDebito)
        {
            // This constructor is reached only through Build, which copies the current state into
            // a fresh instance; the fee list is passed by reference, not cloned.
            this.CarteiraDigital = carteiraDigital;
            this.Descricao = descricao;
            this.Taxas = taxas;
            this.IsCredito = isCredito;
            this.IsDebito = isDebito;
        }

        /// <summary>
        /// Criars this instance.
        /// </summary>
        /// <returns>Rede.</returns>
        public static Rede Criar()
        {
            return new Rede();
        }

        /// <summary>
        /// Builds this instance.
        /// </summary>
        /// <returns>Rede.</returns>
        protected virtual Rede Build()
        {
            // Each Com method first changes this instance and then returns a copy, so the caller's
            // original and the returned object both carry the new value. Chained calls keep every
            // earlier setting because each copy takes all current values.
            return new Rede(this.CarteiraDigital, this.Descricao, this.Taxas, this.IsCredito, this.IsDebito);
        }

        /// <summary>
        /// Coms the descricao.
        /// </summary>
        /// <param name="descricao">The descricao.</param>
        /// <returns>Rede.</returns>
        public virtual Rede ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            // The returned instance shares the same Taxas sequence as this one.
            return Build();
        }
        /// <summary>
        /// Coms the taxas.
        /// </summary>
        /// <param name="taxas">The taxas.</param>
        /// <returns>Rede.</returns>
        public virtual Rede ComTaxas(IEnumerable<Taxa> taxas)
        {
            this.Taxas = taxas;
            return Build();
        }
        /// <summary>
        /// Coms the carteira digital.
        /// </summary>
        /// <param name="carteiraDigital">if set to <c>true</c> [carteira digital].</param>
        /// <returns>Rede.</returns>
        public virtual Rede ComCarteiraDigital(bool carteiraDigital)
        {
            CarteiraDigital = carteiraDigital;
            return Build();
        }
        /// <summary>
        /// Coms the is credito.
        /// </summary>
        /// <param name="isCredito">if set to <c>true</c> is for credito.</param>
        /// <returns>Rede.</returns>
        public virtual Rede ComIsCredito(bool isCredito)
        {
            IsCredito = isCredito;
            return Build();
        }
        /// <summary>
        /// Coms the is debito.
        /// </summary>
        /// <param name="isDebito">if set to <c>true</c> is for debito.</param>
        /// <returns>Rede.</returns>
        public virtual Rede ComIsDebito(bool isDebito)
        {
            IsDebito = isDebito;
            return Build();
        }
        /// <summary>
        /// Obters the taxa.
        /// </summary>
        /// <param name="debitoOuCarteiraDigital">if set to <c>true</c> [debito ou carteira digital].</param>
        /// <param name="numeroParcelas">The numero parcelas.</param>
        /// <returns>Retorna Taxa com Base para a credito/debito e o numero de parcelas.</returns>
        public virtual Taxa ObterTaxa(bool debitoOuCarteiraDigital, int numeroParcelas)
        {
            // With debit or wallet, 0 and 1 are both treated as a single payment. A count above 1
            // needs a DebitoParcelado whose NumeroParcelas matches exactly, for example 3 finds
            // only the three-instalment entry. Returns null when no fee matches.
            if (debitoOuCarteiraDigital)
            {
                if (numeroParcelas > 1)
                    return Taxas.OfType<DebitoParcelado>().FirstOrDefault(x => x.NumeroParcelas.Equals(numeroParcelas));
                // A negative count passes neither debit check and falls through to the credit
                // lookups below.
                if (numeroParcelas == 0 || numeroParcelas == 1)
                    return Taxas.FirstOrDefault(x => x is Debito);
            }
            // Reached for credit, or for debit with a negative count. A count above 1 must match a
            // Credito exactly, otherwise null.
            if (numeroParcelas > 1)
                return Taxas.OfType<Credito>().FirstOrDefault(x => x.NumeroParcelas.Equals(numeroParcelas));
            // A single credit payment uses the CreditoAVista entry rather than a one-instalment
            // Credito.
            if (numeroParcelas == 0 || numeroParcelas == 1)
                return Taxas.FirstOrDefault(x => x is CreditoAVista);

            // Only negative counts get here, so this matches only a Credito stored with that same
            // negative count, which normally yields null.
            return Taxas.OfType<Credito>().FirstOrDefault(x => x.NumeroParcelas.Equals(numeroParcelas));
        }

        /// <summary>
        /// Sobrecarga deste método para retornar uma taxa associada a qualquer uma das formas de pagamento aceitas pela rede.
        /// </summary>
        /// <returns>Retorna a 1° taxa da rede associada a ( Crédito | Crédito Parcelado | Débito | Débito Parcelado ).</returns>
        public virtual Taxa ObterTaxa()
        {
            // Returns the first fee in the sequence's own order, whatever its payment type, or
            // null when the list is empty. If Taxas was never set, LINQ throws
            // ArgumentNullException here and in the other overload.
            return this.Taxas.FirstOrDefault();      
        }
    }
}
