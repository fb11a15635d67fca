/*
 * Describes the CRMV prescriber document type: its code from ETipoDocumentoPrescritor, its
 * abbreviation and the full council name.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores
{
    public class CRMV : TipoDocumentoPrescritor
    {
        public override int Codigo => (int)ETipoDocumentoPrescritor.CRMV;
        public override string Sigla => "CRMV";
        public override string Descricao => "Conselho Regional de Medicina Veterinária";
    }
}
