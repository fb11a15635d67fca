/*
 * Contract set up with a Tef object. Crt and CartDigi take an amount. Cnc takes the network, NSU,
 * transaction timestamp and amount, returns a bool, and has forcarCancelamento defaulting to
 * false.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Infraestrutura.Interfaces
{
    public interface ITefService
    {
        void Inicializar(Tef tef);
        void Crt(Decimal valor);
        bool Cnc(string rede, string nsu, DateTime dataHoraTransacao, decimal valor, bool forcarCancelamento = false);
        void CartDigi(Decimal valor);
        void SetarEspeciePagamento(EspeciePagamentoViewModel especiePagamento);
    }
}
