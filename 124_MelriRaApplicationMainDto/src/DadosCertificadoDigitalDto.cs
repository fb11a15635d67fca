/*
 * Holds a certificate's validity data: a message, a day count, an end date, an expired flag and
 * two warning flags, with no logic linking them.
 */
namespace MelriRa.Application.Main.Dto
{
    public class DadosCertificadoDigitalDto
    {
        private string _mensagemValidade = string.Empty;

        public string MensagemValidade
        {
            get => _mensagemValidade;
            set => _mensagemValidade = value;
        }

        public int DiasParaVencer { get; set; }

        /// <summary>
        /// Starts at DateTime.MinValue until a value is assigned.
        /// </summary>
        public System.DateTime DataFinal { get; set; } = System.DateTime.MinValue;

        public bool Vencido { get; set; }

        public bool ExibirAviso { get; set; }

        public bool ExibirAvisoAoEntrar { get; set; }
    }
}
