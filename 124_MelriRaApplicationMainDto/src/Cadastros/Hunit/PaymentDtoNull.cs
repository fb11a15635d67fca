/*
 * Empty payment whose properties override only the getters: the base setters still run on
 * assignment, but every read returns empty text, DateTime.MinValue, false or 0.
 */
using NullGuard;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    public class PaymentDtoNull : PaymentDto
    {
        public override string CardType => string.Empty;

        public override string CardNumber => string.Empty;

        public override string CardHolderName => string.Empty;

        public override string SeriesCode => string.Empty;

        /// <summary>
        /// Matches the base default expiry, so both read the same when unset.
        /// </summary>
        public override DateTime ExpireDate => DateTime.MinValue;

        public override string PrePaymentValue => string.Empty;

        public override bool PrePaymentCharged => false;

        public override string AuthorizationCode => string.Empty;

        public override int NumberOfInstallments => 0;

        public override string InstallmentValue => string.Empty;
    }
}
