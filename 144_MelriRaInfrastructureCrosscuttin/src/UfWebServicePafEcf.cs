/*
 * Pairs a state code, the unique key in EnderecoWebServicePafEcf, with its service details.
 */
namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    public class UfWebServicePafEcf
    {
        public int Codigo { get; set; }
        public InformacaoServico Informacao { get; set; }
    }
}
