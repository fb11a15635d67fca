/*
 * Contract for a read-only integer code and a text description.
 */
namespace Otus.Modulo.EntregasDelivery.ViewModels
{
    public interface IBasePagamento
    {
        int Codigo { get; }
        string Descricao { get; }
    }
}
