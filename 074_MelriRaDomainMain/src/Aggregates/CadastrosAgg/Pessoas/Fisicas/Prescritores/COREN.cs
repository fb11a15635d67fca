/*
 * Describes the COREN prescriber document type: its code from ETipoDocumentoPrescritor, its
 * abbreviation and the full council name.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores
{
    public class COREN : TipoDocumentoPrescritor
    {
        public override int Codigo => (int)ETipoDocumentoPrescritor.COREN;
        public override string Sigla => "COREN";
        public override string Descricao => "Conselho Regional de Enfermagem";
    }
}
