using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Sicoob (756). The nosso número has 7 digits and a check digit worked out over the branch,
    /// the payee's code (10 digits) and the number with the weights 3, 1, 9, 7 repeated: 11 less
    /// the remainder of 11, and 0 for a remainder of 0 or 1. The free field is the wallet, branch,
    /// modality, the payee's code, the nosso número with its digit and the instalment.
    /// </summary>
    public class BancoSicoob : AbstractBanco
    {
        private static readonly int[] Pesos = { 3, 1, 9, 7 };

        public BancoSicoob() : base(Bancos.Sicoob, "0", "Sicoob")
        {
        }

        public static int DigitoNossoNumero(string agencia, string codigoCedente, string nossoNumero)
        {
            var sequencia = Utils.Numerico(agencia, 4) + Utils.Numerico(codigoCedente, 10) + Utils.Numerico(nossoNumero, 7);
            var soma = sequencia.Select((c, i) => (c - '0') * Pesos[i % 4]).Sum();
            var resto = soma % 11;
            return resto <= 1 ? 0 : 11 - resto;
        }

        private static string CodigoCedente(Boleto.Boleto boleto) => (boleto.Cedente.Codigo ?? string.Empty) + boleto.Cedente.DigitoCedente;

        public override void ValidaBoleto(Boleto.Boleto boleto)
        {
            base.ValidaBoleto(boleto);
            if (boleto.NossoNumero.Length > 7)
                throw new System.Exception("Nosso número do Sicoob deve ter até 7 dígitos.");
        }

        public override string FormataNossoNumero(Boleto.Boleto boleto)
        {
            var nossoNumero = Utils.Numerico(boleto.NossoNumero, 7);
            return $"{nossoNumero}-{DigitoNossoNumero(boleto.Cedente.ContaBancaria.Agencia, CodigoCedente(boleto), nossoNumero)}";
        }

        public override string FormataCampoLivre(Boleto.Boleto boleto)
        {
            var nossoNumero = Utils.Numerico(boleto.NossoNumero, 7);
            var digito = DigitoNossoNumero(boleto.Cedente.ContaBancaria.Agencia, CodigoCedente(boleto), nossoNumero);
            return Utils.Numerico(boleto.Carteira, 1) + Utils.Numerico(boleto.Cedente.ContaBancaria.Agencia, 4)
                   + Utils.Numerico(boleto.VariacaoCarteira, 2) + Utils.Numerico(CodigoCedente(boleto), 7)
                   + nossoNumero + digito + Utils.Numerico(System.Math.Max(boleto.NumeroParcela, 1), 3);
        }
    }
}
