using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using Otus.Modulo.PontoDeVendas.Aggregates;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    /// <summary>
    /// Interface responsável por comportar as propriedades do Pagamento vale presente.
    /// </summary>
    public interface IValePresente : IItemPagamento
    {
        /// <summary>
        /// Returns the gift vouchers used in this payment.
        /// </summary>
        IEnumerable<ValePresenteDto> GetValePresente();
    }
}
