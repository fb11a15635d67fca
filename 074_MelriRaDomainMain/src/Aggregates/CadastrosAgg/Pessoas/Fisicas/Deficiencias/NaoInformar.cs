
/*
 * Code 0, also the fallback DeficienciaFactory.Criar returns for any unrecognized integer.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Deficiencias
{
    public class NaoInformar: Deficiencia
    {
        public override int Codigo =>  0;

        public override string Descricao =>  "Prefiro não informar";
    }
}
