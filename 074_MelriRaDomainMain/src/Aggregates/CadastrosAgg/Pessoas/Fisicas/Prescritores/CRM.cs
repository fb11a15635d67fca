/*
 * Describes the CRM prescriber document type: its code from ETipoDocumentoPrescritor, its
 * abbreviation and the full council name.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores
{
    public class CRM : TipoDocumentoPrescritor
    {
        public override int Codigo => (int)ETipoDocumentoPrescritor.CRM;
        public override string Sigla => "CRM";
        public override string Descricao => "Conselho Regional de Medicina";
    }
}
