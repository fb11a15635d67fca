/*
 * Trip reason with code 1, also MotivoFactory.Criar's result for any value outside 1 to 8.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens.Motivos
{
    public class LazerFerias : MotivoViagem
    {
        public override int Codigo => 1;
        public override string Descricao => "Lazer/Férias";
        public override string DescricaoFNRH => "LAZER_FERIAS";
    }
}
