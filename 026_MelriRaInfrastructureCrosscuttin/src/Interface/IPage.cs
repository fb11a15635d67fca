/*
 * Paging contract with the page number as a short and the page size as an int.
 */
namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IPage
    {
        short Pagina { get; }
        int Tamanho { get; }
    }
}
