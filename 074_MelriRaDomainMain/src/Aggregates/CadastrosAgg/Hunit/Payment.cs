/*
 * Payment-card data with a fluent construction style. Criar starts from an empty object. Each Com
 * method writes one field onto the current instance, then Build copies all ten fields into a new
 * Payment and returns it. Both the receiver and the returned object hold the change, but they are
 * separate objects, so later calls on one do not reach the other. Money amounts are kept as
 * strings and are never parsed or checked here.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    public class Payment
    {
        public virtual String CardType { get; set; }

        public virtual String CardNumber { get; set; }

        public virtual String CardHolderName { get; set; }

        public virtual String SeriesCode { get; set; }

        public virtual DateTime ExpireDate { get; set; }

        public virtual String PrePaymentValue { get; set; }

        public virtual Boolean PrePaymentCharged { get; set; }

        public virtual String AuthorizationCode { get; set; }

        public virtual Int32 NumberOfInstallments { get; set; }

        public virtual String InstallmentValue { get; set; }

        private Payment() { }

        /// <summary>
        /// Only Build calls this constructor, and it assigns the ten values exactly as given, with
        /// no validation.
        /// </summary>
        private Payment(
            String cardType, 
            String cardNumber, 
            String cardHolderName, 
            String seriesCode, 
            DateTime expireDate, 
            String prePaymentValue, 
            Boolean prePaymentCharged, 
            String authorizationCode, 
            Int32 numberOfInstallments, 
            String installmentValue)
        {
            this.CardType = cardType;
            this.CardNumber = cardNumber;
            this.CardHolderName = cardHolderName;
            this.SeriesCode = seriesCode;
            this.ExpireDate = expireDate;
            this.PrePaymentValue = prePaymentValue;
            this.PrePaymentCharged = prePaymentCharged;
            this.AuthorizationCode = authorizationCode;
            this.NumberOfInstallments = numberOfInstallments;
            this.InstallmentValue = installmentValue;
        }

        /// <summary>
        /// Copies every field, so the result matches the current instance at the moment of the
        /// call. Strings and the DateTime are carried over by value or reference, with nothing
        /// converted.
        /// </summary>
        protected virtual Payment Build()
        {
            return new Payment(
                this.CardType,
                this.CardNumber,
                this.CardHolderName,
                this.SeriesCode,
                this.ExpireDate,
                this.PrePaymentValue,
                this.PrePaymentCharged,
                this.AuthorizationCode,
                this.NumberOfInstallments,
                this.InstallmentValue);
        }

        /// <summary>
        /// The only public way to get an instance: all strings are null, ExpireDate is
        /// DateTime.MinValue, the flag is false and installments are 0.
        /// </summary>
        public static Payment Criar()
        {
            return new Payment();
        }

        /// <summary>
        /// In Criar().ComCardType("a").ComCardNumber("b"), the first call changes the empty Payment
        /// and returns copy A. The second call changes A and returns copy B. So B has both fields,
        /// A has both fields, and the original Payment has only CardType.
        /// </summary>
        public virtual Payment ComCardType(String cardType)
        {
            this.CardType = cardType;
            return this.Build();
        }

        public virtual Payment ComCardNumber(String cardNumber)
        {
            this.CardNumber = cardNumber;
            return this.Build();
        }

        public virtual Payment ComCardHolderName(String cardHolderName)
        {
            this.CardHolderName = cardHolderName;
            return this.Build();
        }

        public virtual Payment ComSeriesCode(String seriesCode)
        {
            this.SeriesCode = seriesCode;
            return this.Build();
        }

        public virtual Payment ComExpireDate(DateTime expireDate)
        {
            this.ExpireDate = expireDate;
            return this.Build();
        }

        public virtual Payment ComPrePaymentValue(String prePaymentValue)
        {
            this.PrePaymentValue = prePaymentValue;
            return this.Build();
        }

        public virtual Payment ComPrePaymentCharged(Boolean prePaymentCharged)
        {
            this.PrePaymentCharged = prePaymentCharged;
            return this.Build();
        }

        public virtual Payment ComAuthorizationCode(String authorizationCode)
        {
            this.AuthorizationCode = authorizationCode;
            return this.Build();
        }

        /// <summary>
        /// Any Int32 is accepted, including zero or negative counts.
        /// </summary>
        public virtual Payment ComNumberOfInstallments(Int32 numberOfInstallments)
        {
            this.NumberOfInstallments = numberOfInstallments;
            return this.Build();
        }

        /// <summary>
        /// Like the other Com methods, this changes the receiver before returning the copy.
        /// </summary>
        public virtual Payment ComInstallmentValue(String installmentValue)
        {
            this.InstallmentValue = installmentValue;
            return this.Build();
        }
    }

}
