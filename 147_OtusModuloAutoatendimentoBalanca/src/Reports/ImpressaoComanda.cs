/*
 * Holds one line of text in a single settable string property.
 */
namespace Otus.Modulo.AutoatendimentoBalancas.Reports
{
    public class ImpressaoComanda
    {
        public string Linha { get; set; }
    }
}
