/*
 * Pairs a flag that starts true with a text that starts as an empty string rather than null.
 */
namespace MelriRa.Application.Main.Dto
{
    public class BoleanoTextoDto : InformacaoBaseDto
    {
        private string _texto = string.Empty;

        public bool Boleano { get; set; } = true;
        public string Texto
        {
            get => _texto;
            set => _texto = value;
        }
    }
}
