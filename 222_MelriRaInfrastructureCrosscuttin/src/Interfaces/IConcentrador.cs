/*
 * Contract for one controller connection. Callers start and stop communication, issue per-bico
 * commands addressed by IdBico string, and manage abastecimento records by id. Status changes and
 * total loss or return of communication are reported through three events.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces
{
    public interface IConcentrador
    {
        event EventHandler<ConcentradorStatusEventArgs> AlterouStatusEvent;

        event EventHandler<ConcentradorNotificacaoPerdaComunicacaoTotalEventArgs> PerdeuComunicacaoTotalEvent;

        event EventHandler<ConcentradorNotificacaoRetornoComunicacaoFalhaTotalEventArgs> RetornouComunicacaoTotalEvent;

        void IniciarComunicacao();

        void TerminarComunicacao();

        void RemoverAbastecimento(string id);

        void AlterarPreco(string idBico, decimal preco);

        void DefinirPreset(string idBico, decimal valor);

        void AutorizarAbastecimento(string idBico);

        void PararAbastecimento(string idBico);

        void ConfirmarAbastecimentoNaBase(string idAbastecimento);

        /// <summary>
        /// Returns an IList, so callers can index and count the pending entries directly.
        /// </summary>
        IList<IAbastecimento> ObterAbastecimentosPendentes();

        string TestarComunicacao();

        void LiberarBico(string idBico);

        void BloquearBico(string idBico);

        void ConfirmarBloqueio(string idBico);

        void RemoverIdentificadores();

        int CadastrarFrentistas(IList<string> cartoes);

        /// <summary>
        /// Unlike RemoverAbastecimento, this takes the whole IAbastecimento instead of an id
        /// string.
        /// </summary>
        void RemoverAbastecimentoRepetido(IAbastecimento abastecimentoId);
    }
}
