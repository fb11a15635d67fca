/*
 * Describes the CBO prescriber document type: its code from ETipoDocumentoPrescritor, its
 * abbreviation and the full council name.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores
{
    public class CBO : TipoDocumentoPrescritor
    {
        public override int Codigo => (int)ETipoDocumentoPrescritor.CBO;
        public override string Sigla => "CBO";
        public override string Descricao => "Conselho Brasileiro de Oftalmologia";
    }
}
