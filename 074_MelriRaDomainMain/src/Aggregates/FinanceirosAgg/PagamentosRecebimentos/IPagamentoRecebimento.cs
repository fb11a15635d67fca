/*
 * Contract for an object that holds a set of Parcela instances and acts on them as a group. It can
 * cancel, effect or settle them for a named user, replace or rebuild the set, and describe its
 * payment species and payment form. TotalAVista and TotalAPrazo expose two separate decimal
 * totals.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos
{
    using System;
    using System.Collections.Generic;
    using MelriRa.Infrastructure.Crosscutting.Dto;
    using MovimentacoesAgg;
    using Parcelas;

    public interface IPagamentoRecebimento
    {
        /// <summary>
        /// observacao is optional and defaults to null.
        /// </summary>
        void CancelarParcelas(string nomeUsuario, string observacao = null);

        void EfetivarParcelas(string nomeUsuario, string documento, bool emitidaPdvOffline = false);

        void QuitarParcelasAVista(string nomeUsuario, bool emitidaPdvOffline = false);

        IEnumerable<Parcela> Parcelas { get; }

        /// <summary>
        /// Returns an IPagamentoRecebimento for the given parcels, whereas SetarParcelas takes the
        /// same input and returns nothing.
        /// </summary>
        IPagamentoRecebimento Criar(IEnumerable<Parcela> parcelas);

        void SetarParcelas(IEnumerable<Parcela> parcelas);

        decimal TotalAVista { get; }

        decimal TotalAPrazo { get; }

        string ObterDescricaoEspeciePagamento();

        /// <summary>
        /// Takes the gross total and the Movimentacao and returns a list of code, description and
        /// value entries.
        /// </summary>
        List<CodigoDescricaoValorDto> ObterDescricaoEspeciePagamentoValor(decimal totalbruto,
            Movimentacao movimentacao);

        string ObterDescricaoFormaPagamento();

        void ExecutarProcessoQuitarParcelasAVistaCupomFiscal(string nomeUsuario, DateTime dataEmissaoCupomFiscal);
    }
}
