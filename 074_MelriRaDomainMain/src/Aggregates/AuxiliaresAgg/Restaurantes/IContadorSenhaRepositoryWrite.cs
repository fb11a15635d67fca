/*
 * Write contract that returns the next int counter value for a company id.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    public interface IContadorSenhaRepositoryWrite
    {
        int Proximo(string idEmpresa);
    }
}
