/*
 * Hands an approved payment to the host: the fiscal printer's payment index, the amount and the
 * manager's answer, all set once here and read-only afterwards.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Raised when the manager approved a payment.
    /// </summary>
    public class TefPagamentoEventArgs : EventArgs
    {
        /// <summary>
        /// No argument is checked, so a null index or answer reaches the host as given.
        /// </summary>
        public TefPagamentoEventArgs(string indiceEspeciePagamentoEcf, decimal valor, TefResp resposta)
        {
            IndiceEspeciePagamentoEcf = indiceEspeciePagamentoEcf;
            Valor = valor;
            Resposta = resposta;
        }

        public string IndiceEspeciePagamentoEcf { get; }

        public decimal Valor { get; }

        public TefResp Resposta { get; }
    }
}
