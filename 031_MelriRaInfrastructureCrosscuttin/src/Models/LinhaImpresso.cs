/*
 * Holds one line of printed text in Informacao, with no logic.
 */
namespace MelriRa.Infrastructure.Crosscutting.Report.Models
{
    public class LinhaImpresso
    {
        public string Informacao { get; set; }
    }
}
