/*
 * Carries three plain boolean operational indicators as input; it has no XML mapping.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    public sealed class PefIndicadoresOperacionaisInput
    {
        public bool IndAltoDesempenho { get; set; }

        public bool IndRetornoVazio { get; set; }

        public bool ComposicaoVeicular { get; set; }
    }
}
