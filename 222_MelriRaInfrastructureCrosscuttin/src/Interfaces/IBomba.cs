/*
 * Pump contract: a Numero, readiness and error flags, loss and return events, its IBico list, and
 * collectors that gather per-bico notifications. AlterarPrecoBico takes the IBico itself rather
 * than a price.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces
{
    public interface IBomba : IDisposable
    {
        int Numero { get; }

        bool Pronta { get; }

        bool Erro { get; }

        bool VoltouComunicacaoFalhaTotal { get; }

        event EventHandler PerdeuComunicacaoEvent;

        event EventHandler VoltouComunicacaoEvent;

        void AlterarPrecoBico(IBico bico);

        IEnumerable<IBico> Bicos { get; }

        IEnumerable<ConcentradorNotificacaoPerdaImediata> ObterNotificacoesPerdaImediata();

        IEnumerable<ConcentradorNotificacao> ObterNotificacoesVoltouComunicacaoFalhaTotal();
    }
}
