/*
 * Contract for a component that can run a search on demand.
 */
namespace Otus.Modulo.DemonstrativoResultado.Interfaces
{
    public interface IGridControlPesquisa
    {
        void ExecutarPesquisa();
    }
}
