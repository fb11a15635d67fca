/*
 * Maps an integer to a new Raca instance; inputs 0 to 5 match the Codigo of the returned subclass.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Racas
{
    public class RacaFactory
    {
        public virtual Raca Criar(int raca)
        {
            switch (raca)
            {
                case 0:
                    return new NaoInformar();
                case 1:
                    return new Amarela();
                case 2:
                    return new Branca();
                case 3:
                    return new Indigena();
                case 4:
                    return new Parda();
                case 5:
                    return new Preta();
                // Any other input, such as -1 or 6, yields NaoInformar, so Criar never returns
                // null but the result's Codigo can differ from the input.
                default:
                    return new NaoInformar();
            }
        }
    }
}
