/*
 * Disposable notification holding a Situacao, time, Encerrante and identifiers as read-only
 * values. NotificouPerda is the only settable member.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces
{
    public interface IConcentradorNotificacao : IDisposable
    {
        SituacaoComunicacaoConcentrador Situacao { get; }

        DateTime DataHora { get; }

        decimal Encerrante { get; }

        int NumeroBicoSoftware { get; }

        string IdBico { get; }

        bool NotificouPerda { get; set; }
    }
}
