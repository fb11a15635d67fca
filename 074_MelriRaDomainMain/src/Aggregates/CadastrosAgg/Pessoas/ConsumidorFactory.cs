/*
 * Defines a class with only a public parameterless constructor and no state.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public class ConsumidorFactory
    {
        public ConsumidorFactory()
        {
        }
    }
}
