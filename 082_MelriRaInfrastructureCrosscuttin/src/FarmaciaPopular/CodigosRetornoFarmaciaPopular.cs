/*
 * Holds the fixed return-code strings of the pharmacy program service as named constants, so
 * callers compare results against one name instead of repeating literals.
 */
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular
{
    public static class CodigosRetornoFarmaciaPopular
    {
        public const string SolicitacaoPreAutorizada = "00S";
        public const string SolicitacaoParcialmentePreAutorizada = "01S";
        public const string MedicamentoPreAutorizado = "00SM";
        public const string PreAutorizacaoConfirmada = "00A";
        public const string PreAutorizacaoParcialmenteConfirmada = "01A";
        public const string PreAutorizacaoMedicamentoConfirmada = "00AM";
        public const string RecebimentoConfirmado = "00R";
        public const string EstornoAutorizado = "00E";
    }
}
