/*
 * Mirrors the IConcentrador members with the same signatures, and adds disposal, an ErroEvent
 * carrying ConcentradorErroEventArgs, and batch removal. Callers subscribe to the same status and
 * total-communication events here that IConcentrador raises.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces
{
    public interface IConcentradorFactory : IDisposable
    {
        event EventHandler<ConcentradorStatusEventArgs> AlterouStatusEvent;

        event EventHandler<ConcentradorNotificacaoPerdaComunicacaoTotalEventArgs> PerdeuComunicacaoTotalEvent;

        event EventHandler<ConcentradorNotificacaoRetornoComunicacaoFalhaTotalEventArgs> RetornouComunicacaoTotalEvent;

        /// <summary>
        /// Only this contract has an error event; IConcentrador declares none.
        /// </summary>
        event EventHandler<ConcentradorErroEventArgs> ErroEvent;

        void IniciarComunicacao();

        void TerminarComunicacao();

        void RemoverAbastecimento(string abastecimento);

        /// <summary>
        /// Batch form taking an IList of strings. IConcentrador has no matching member, so an
        /// implementation cannot simply forward one call.
        /// </summary>
        void RemoverAbastecimentos(IList<string> abastecimentos);

        void AlterarPreco(string idBico, decimal preco);

        void DefinirPreset(string idBico, decimal valor);

        void AutorizarAbastecimento(string idBico);

        void PararAbastecimento(string idBico);

        void ConfirmarAbastecimentoNaBase(string idAbastecimento);

        IList<IAbastecimento> ObterAbastecimentosPendentes();

        string TestarComunicacao();

        void LiberarBico(string idBico);

        void BloquearBico(string idBico);

        void ConfirmarBloqueio(string idBico);

        void RemoverIdentificadores();

        int CadastrarFrentistas(IList<string> cartoes);

        void RemoverAbastecimentoRepetido(IAbastecimento abastecimento);
    }
}
