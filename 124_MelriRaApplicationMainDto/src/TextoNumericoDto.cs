/*
 * Pairs a text with a decimal value and an Ativo flag that starts true; PesquisaDto lists it as a
 * known filter type.
 */
namespace MelriRa.Application.Main.Dto
{
    public class TextoNumericoDto : InformacaoBaseDto
    {
        private string texto = string.Empty;

        public string Texto
        {
            get { return texto; }
            set { texto = value; }
        }

        public decimal Numerico { get; set; }

        public bool Ativo { get; set; } = true;
    }
}
