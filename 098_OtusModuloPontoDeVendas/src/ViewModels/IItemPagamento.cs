/*
 * Base payment contract with a read-only decimal Valor, which ICartao, ICartaoPos and the other
 * payment interfaces extend.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public interface IItemPagamento
    {
        decimal Valor { get; }
    }
}
