/*
 * Prescriber document type with code 5, the value PrescritorFactory.Criar maps to RMS, plus its
 * description and acronym.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores
{
    public class RMS : TipoDocumentoPrescritor
    {
        public override int Codigo
        {
            get { return 5; }
        }

        public override string Descricao
        {
            get { return "Registro Único do Ministério da Saúde"; }
        }

        public override string Sigla
        {
            get { return "RMS"; }
        }
    }
}
