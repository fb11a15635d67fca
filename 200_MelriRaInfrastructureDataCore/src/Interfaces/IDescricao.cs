/*
 * Contract for objects that expose a text description through Descricao.
 */
namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface IDescricao
    {
        string Descricao { get; }
    }
}
