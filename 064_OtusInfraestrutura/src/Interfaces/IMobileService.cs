/*
 * Contract that creates a transaction from a PDV number and an amount, cancels one by its
 * reference, and reports progress through events. The four lifecycle events carry a TransacaoDto,
 * and ErroEvent carries an Exception. Handlers must be attached before calling CriarAsync, or they
 * miss the events it raises.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IMobileService
    {
        event EventHandler<TransacaoDto> TransacaoCriadaEvent;
        event EventHandler<TransacaoDto> TransacaoTransacionandoEvent;
        event EventHandler<TransacaoDto> TransacaoConcluidaEvent;
        event EventHandler<TransacaoDto> TransacaoCanceladaEvent;
        event EventHandler<Exception> ErroEvent;

        Task CriarAsync(int numeroPdv, decimal valor);
        Task CancelarAsync(string transacaoReferencia);
    }
}
