using MelriRa.Infrastructure.Crosscutting.Boleto.Util;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Banco
{
    /// <summary>
    /// Banco Bradesco S.A. (237). The nosso número has 11 digits and a check digit worked out over
    /// the wallet and the number in módulo 11 with weights 2 to 7 (remainder 0 gives 0, remainder 1
    /// gives P); the bar code's free field is branch, wallet, nosso número, account and a zero.
    /// </summary>
    public class BancoBradesco : AbstractBanco
    {
        public BancoBradesco() : base(Bancos.Bradesco, "2", "Banco Bradesco S.A.")
        {
        }

        public static string DigitoNossoNumero(string carteira, string nossoNumero)
        {
            var resto = Utils.SomaModulo11(Utils.Numerico(carteira, 2) + Utils.Numerico(nossoNumero, 11), 7) % 11;
            return resto == 0 ? "0" : resto == 1 ? "P" : (11 - resto).ToString();
        }

        public override void ValidaBoleto(Boleto.Boleto boleto)
        {
            base.ValidaBoleto(boleto);
            if (boleto.NossoNumero.Length > 11)
                throw new System.Exception("Nosso número do Bradesco deve ter até 11 dígitos.");
        }

        public override string FormataNossoNumero(Boleto.Boleto boleto)
        {
            var carteira = Utils.Numerico(boleto.Carteira, 2);
            var nossoNumero = Utils.Numerico(boleto.NossoNumero, 11);
            return $"{carteira}/{nossoNumero}-{DigitoNossoNumero(carteira, nossoNumero)}";
        }

        public override string FormataCampoLivre(Boleto.Boleto boleto)
        {
            var conta = boleto.Cedente.ContaBancaria;
            return Utils.Numerico(conta.Agencia, 4) + Utils.Numerico(boleto.Carteira, 2) + Utils.Numerico(boleto.NossoNumero, 11)
                   + Utils.Numerico(conta.Conta, 7) + "0";
        }
    }
}
