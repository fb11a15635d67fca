/*
 * Checks how raw scale replies become weights. BalancaFactory, built for a scale type and model,
 * exposes ProcessarPeso, which takes the reply text and returns kilograms as a decimal. The
 * decimal places and the framing depend on the type and model. One type is driven through its
 * OnDepoisLerPeso handler instead, using a nested subclass that reads the protected UltimoPeso.
 */
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Alnolor;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Filizola;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Urano;
using MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Welmy;
using MelriRa.Infrastructure.Crosscutting.Balanca.Events;
using MelriRa.Infrastructure.Crosscutting.Balanca.Types;
using Xunit;

namespace Suite.Tests.Balanca
{
    public class BalancaTests
    {
        /// <summary>
        /// STX and ETX are the control characters that frame most replies here.
        /// </summary>
        private const string Stx = "\u0002";
        private const string Etx = "\u0003";

        [Fact]
        public void A_scale_reply_between_STX_and_ETX_is_read_as_the_weight()
        {
            var balanca = new BalancaFactory<Alnolor>(BalancaTipo.Modelos.Default);

            // The five digits " 01250" carry three implied decimals for this type: 1250 → 1.250
            // kg.
            Assert.Equal(1.250m, balanca.ProcessarPeso(Stx + " 01250" + Etx));
        }

        [Fact]
        public void A_reply_ended_by_CR_instead_of_ETX_is_read_too()
        {
            var balanca = new BalancaFactory<Alnolor>(BalancaTipo.Modelos.Default);

            // A carriage return ends the reply just as ETX does.
            Assert.Equal(0.800m, balanca.ProcessarPeso(Stx + " 00800\r"));
        }

        [Fact]
        public void A_reply_with_letters_is_no_weight()
        {
            var balanca = new BalancaFactory<Alnolor>(BalancaTipo.Modelos.Default);

            // Non-digit characters give 0 rather than an exception.
            Assert.Equal(0m, balanca.ProcessarPeso(Stx + " IIIII" + Etx));
        }

        [Fact]
        public void Welmy_scales_send_two_decimal_places()
        {
            var balanca = new BalancaFactory<Welmy>(BalancaTipo.Modelos.Default);

            // The same digits mean 12.50 for this type, because it reads two implied decimals.
            Assert.Equal(12.50m, balanca.ProcessarPeso(Stx + " 01250" + Etx));
        }

        [Fact]
        public void An_Urano_Udc_weight_of_fewer_than_three_digits_is_grams()
        {
            var balanca = new BalancaFactory<Urano>(BalancaTipo.Modelos.Udc);

            // A value of fewer than three digits is taken as grams and divided by 1000: 5 g →
            // 0.005 kg.
            Assert.Equal(0.005m, balanca.ProcessarPeso("PESO: 5g"));
        }

        [Fact]
        public void An_Urano_Us_reply_without_PESO_L_is_read_between_N0_and_kg()
        {
            var balanca = new BalancaFactory<Urano>(BalancaTipo.Modelos.Us);

            // Without the "PESO L" marker, the text between "N0" and "kg" is read, using a comma
            // as the decimal mark.
            Assert.Equal(1.250m, balanca.ProcessarPeso("N0 1,250kg"));
        }

        [Fact]
        public void A_Filizola_Cs_reply_is_read_from_its_last_five_characters()
        {
            var balanca = new FilizolaCsLida();

            // The handler is called directly, so no port is needed. The last five digits "01250"
            // give 1.250 kg.
            balanca.OnDepoisLerPeso(this, new BalancaPesoEventArgs(Stx + "P 01250" + Etx));

            Assert.Equal(1.250m, balanca.Peso);
        }

        /// <summary>
        /// Exists only to expose UltimoPeso, which the base type keeps protected.
        /// </summary>
        private class FilizolaCsLida : FilizolaCs
        {
            public decimal Peso => UltimoPeso;
        }
    }
}
