/*
 * Constant trip reason with code 4; its FNRH text joins both words with an underscore.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.Motivos
{
    public class EstudosCursos : MotivoViagem
    {
        public override int Codigo => 4;
        public override string Descricao => "Estudos/Cursos";
        public override string DescricaoFNRH => "ESTUDOS_CURSOS";
    }
}
