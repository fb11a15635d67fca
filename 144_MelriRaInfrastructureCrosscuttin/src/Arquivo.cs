/*
 * Holds a receipt, a processing status code and its description; the receipt starts as an empty
 * string rather than null.
 */
namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    public class Arquivo
    {
        public string Recibo { get; set; }

        public int SituacaoProcessamentoCodigo { get; set; }

        public string SituacaoProcessamentoDescricao { get; set; }

        public Arquivo()
        {
            this.Recibo = "";
        }
    }
}
