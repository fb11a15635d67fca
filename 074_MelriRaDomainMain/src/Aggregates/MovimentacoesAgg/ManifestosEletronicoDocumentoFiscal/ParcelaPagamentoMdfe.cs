/*
 * Holds one payment installment of an electronic manifest: whether it is paid at once, its
 * sequence number, its due date and its amount. Criar returns an empty instance. Each ComX method
 * writes its value onto the instance it is called on, then returns a new copy built from all four
 * current values. A chain like Criar().ComNumero(1).ComValor(100m) therefore carries each step's
 * value forward into the next copy, while the instances left behind keep whatever was written to
 * them.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public class ParcelaPagamentoMdfe
    {
        #region Construtores

        private ParcelaPagamentoMdfe()
        {
        }

        /// <summary>
        /// Used only by Build, and copies the four values exactly as given, with no checks.
        /// </summary>
        private ParcelaPagamentoMdfe(bool avista, int numero, DateTime vencimento, decimal valor)
        {
            AVista = avista;
            Numero = numero;
            Vencimento = vencimento;
            Valor = valor;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Indica se o pagamento é à vista ou à prazo
        /// </summary>
        public virtual bool AVista { get; protected set; }

        /// <summary>
        /// Número sequêncial do pagamento
        /// </summary>
        public virtual int Numero { get; protected set; }

        /// <summary>
        /// Data de vencimento da parcela
        /// </summary>
        public virtual DateTime Vencimento { get; protected set; }

        /// <summary>
        /// Valor total da parcela
        /// </summary>
        public virtual decimal Valor { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Copies the current state into a fresh instance, and each ComX method returns this copy
        /// rather than the receiver.
        /// </summary>
        protected virtual ParcelaPagamentoMdfe Build()
        {
            return new ParcelaPagamentoMdfe(AVista, Numero, Vencimento, Valor);
        }

        #endregion

        #region Criacao da Parcela

        /// <summary>
        /// Starts to build an object
        /// </summary>
        /// <returns></returns>
        public static ParcelaPagamentoMdfe Criar()
        {
            return new ParcelaPagamentoMdfe();
        }

        #endregion

        #region Implementacao do Builder

        public virtual ParcelaPagamentoMdfe ComAVista(bool avista)
        {
            AVista = avista;
            return Build();
        }

        public virtual ParcelaPagamentoMdfe ComNumero(int numero)
        {
            Numero = numero;
            return Build();
        }

        public virtual ParcelaPagamentoMdfe ComVencimento(DateTime vencimento)
        {
            Vencimento = vencimento;
            return Build();
        }

        /// <summary>
        /// There is no range check here, so a zero or negative amount is stored as given.
        /// </summary>
        public virtual ParcelaPagamentoMdfe ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        #endregion
    }
}
