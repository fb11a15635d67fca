/*
 * Payment details for a card charge: card data, expiry, pre-payment value and status,
 * authorization code and instalment plan. Monetary values are strings and are not parsed or
 * checked here. Unset text reads as empty, the expiry as DateTime.MinValue, and the flag and
 * instalment count as false and 0.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    [KnownType(typeof(PaymentDtoNull))]
    public class PaymentDto : EntityDto
    {
        private string cardType = string.Empty;
        private string cardNumber = string.Empty;
        private string cardHolderName = string.Empty;
        private string seriesCode = string.Empty;
        /// <summary>
        /// DateTime.MinValue marks an unset expiry; compare against it, since a DateTime cannot be
        /// null.
        /// </summary>
        private DateTime expireDate = DateTime.MinValue;
        private string prePaymentValue = string.Empty;
        private string authorizationCode = string.Empty;
        private string installmentValue = string.Empty;
        
        public virtual string CardType
        {
            get => this.cardType;
            set => this.cardType = value;
        }

        public virtual string CardNumber
        {
            get => this.cardNumber;
            set => this.cardNumber = value;
        }

        public virtual string CardHolderName
        {
            get => this.cardHolderName;
            set => this.cardHolderName = value;
        }

        public virtual string SeriesCode
        {
            get => this.seriesCode;
            set => this.seriesCode = value;
        }

        public virtual DateTime ExpireDate
        {
            get => this.expireDate;
            set => this.expireDate = value;
        }

        public virtual string PrePaymentValue
        {
            get => this.prePaymentValue;
            set => this.prePaymentValue = value;
        }

        public virtual bool PrePaymentCharged { get; set; }

        public virtual string AuthorizationCode
        {
            get => this.authorizationCode;
            set => this.authorizationCode = value;
        }

        /// <summary>
        /// Auto-property defaulting to 0 instalments; InstallmentValue is stored separately and is
        /// not derived from it.
        /// </summary>
        public virtual int NumberOfInstallments { get; set; }

        public virtual string InstallmentValue
        {
            get => this.installmentValue;
            set => this.installmentValue = value;
        }
    }
}
