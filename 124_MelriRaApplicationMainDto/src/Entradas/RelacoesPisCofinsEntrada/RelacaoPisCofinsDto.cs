/*
 * Holds one pair of PIS and COFINS percentages tied to an entry code and an invoice code.
 */
namespace MelriRa.Application.Main.Dto.Entradas.RelacoesPisCofinsEntrada
{
    public class RelacaoPisCofinsDto
    {
        public int CodigoEntrada { get; set; }

        public int CodigoNotaFiscal { get; set; }

        public decimal PercentualPis { get; set; }

        public decimal PercentualCofins { get; set; }

    }
}
