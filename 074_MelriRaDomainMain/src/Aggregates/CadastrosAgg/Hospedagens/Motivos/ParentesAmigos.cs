/*
 * Constant trip reason with code 6; its FNRH text joins both words with an underscore.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.Motivos
{
    public class ParentesAmigos : MotivoViagem
    {
        public override int Codigo => 6;
        public override string Descricao => "Parentes/Amigos";
        public override string DescricaoFNRH => "PARENTES_AMIGOS";
    }
}
