using System.Collections.Generic;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.ViewModels;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    /// <summary>
    /// Manual invoice emitter. Everything about the sale is passed at once, including payments,
    /// installment lines, credit voucher lines and the serial numbers sold, so no step-by-step
    /// Vender sequence is used.
    /// </summary>
    public interface INotaManualService : IEmissorService
    {
        /// <summary>
        /// Método responsável por emitir a cupom fiscal com as informações da venda.
        /// </summary>
        /// <param name="consumidor">Consumidor da Venda.</param>
        /// <param name="itens">Itens da Venda.</param>
        /// <param name="acrescimoDesconto">Acréscimo e Desconto.</param>
        /// <param name="mensagensPromocionais">Mensagens promocionais.</param>
        void EmitirCupomFiscal(ConsumidorLocal consumidor, IEnumerable<ItemDocumentoFiscal> itens,
                               AcrescimoDesconto acrescimoDesconto, IEnumerable<IMensagemPromocional> mensagensPromocionais,
                               IEnumerable<ItemPagamentoViewModel> pagamentos, IEnumerable<IDadoEmissor> parcelamento,
                               IEnumerable<string> contraVale,
                               IEnumerable<IDadoEmissor> seriaisVendido);
    }
}
