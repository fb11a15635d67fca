/*
 * Pairs a tank reference with a volume; the reference starts as an empty string, so reading it
 * before assignment yields a string rather than null.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis
{
    public class AjusteVolumeTanqueDto
    {
        private string tanqueReferencia = string.Empty;

        public string TanqueReferencia { get => tanqueReferencia; set => tanqueReferencia = value; }
        public decimal Volume { get; set; }
    }
}
