namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto
{
    /// <summary>
    /// The payee's account at the bank: branch, account, their check digits and the operation
    /// code some banks add.
    /// </summary>
    public class ContaBancaria
    {
        public string Agencia { get; set; }
        public string DigitoAgencia { get; set; }
        public string Conta { get; set; }
        public string DigitoConta { get; set; }
        public string OperacaoConta { get; set; }
    }
}
