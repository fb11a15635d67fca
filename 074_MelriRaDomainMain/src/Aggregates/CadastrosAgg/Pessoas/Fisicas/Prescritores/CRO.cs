/*
 * Describes the CRO prescriber document type: its code from ETipoDocumentoPrescritor, its
 * abbreviation and the full council name.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores
{
    public class CRO : TipoDocumentoPrescritor
    {
        public override int Codigo => (int)ETipoDocumentoPrescritor.CRO;
        public override string Sigla => "CRO";
        public override string Descricao => "Conselho Regional de Odontologia";
    }
}
