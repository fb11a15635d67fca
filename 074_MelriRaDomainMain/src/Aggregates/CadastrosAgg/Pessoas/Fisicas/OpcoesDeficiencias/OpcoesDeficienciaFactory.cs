
/*
 * Maps integers 0 to 4 onto new OpcoesDeficiencia instances, from DeficienciaFisica through
 * Multipla.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.OpcoesDeficiencias
{
    public class OpcoesDeficienciaFactory
    {
        public virtual OpcoesDeficiencia Criar(int deficiencia)
        {
            switch (deficiencia)
            {
                case 0:
                    return new DeficienciaFisica();
                case 1:
                    return new Auditiva();
                case 2:
                    return new Visual();
                case 3:
                    return new Intelectual();
                case 4:
                    return new Multipla();
                // Values outside 0 to 4, such as 9, yield DeficienciaFisica with Codigo 0, so the
                // input is not preserved.
                default:
                    return new DeficienciaFisica();
            }
        }
    }
}
