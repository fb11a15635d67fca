/*
 * Carries one bank account's description, branch and account numbers with their check digits,
 * boleto flag and balance for mobile clients, on top of whatever EntityMobileDto adds.
 */
namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class ContaMobileDto : EntityMobileDto
    {
        /// <summary>
        /// Each text field starts as an empty string, so a new instance reads "" rather than null,
        /// though the setters still accept null if it is assigned.
        /// </summary>
        private string descricao = string.Empty;

        public string Descricao
        {
            get { return this.descricao; }
            set { this.descricao = value; }
        }

        private string numeroAgencia = string.Empty;

        public string NumeroAgencia
        {
            get { return this.numeroAgencia; }
            set { this.numeroAgencia = value; }
        }

        private string digitoAgencia = string.Empty;

        public string DigitoAgencia
        {
            get { return this.digitoAgencia; }
            set { this.digitoAgencia = value; }
        }

        private string numeroConta = string.Empty;

        public string NumeroConta
        {
            get { return this.numeroConta; }
            set { this.numeroConta = value; }
        }

        private string digitoConta = string.Empty;

        public string DigitoConta
        {
            get { return this.digitoConta; }
            set { this.digitoConta = value; }
        }

        public bool EmiteBoleto { get; set; }
        public decimal Saldo { get; set; }
    }
}
