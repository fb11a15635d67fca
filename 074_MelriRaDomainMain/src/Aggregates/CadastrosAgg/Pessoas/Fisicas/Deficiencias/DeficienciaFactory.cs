
/*
 * Builds a new Deficiencia whose Codigo matches the given integer for 0, 1 and 2.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Deficiencias
{
    public class DeficienciaFactory
    {
        public virtual Deficiencia Criar(int deficiencia)
        {
            switch (deficiencia)
            {
                case 0:
                    return new NaoInformar();
                case 1:
                    return new Sim();
                case 2:
                    return new Nao();
                // Other values, such as 5 or -1, yield NaoInformar with Codigo 0.
                default:
                    return new NaoInformar();
            }
        }
    }
}
