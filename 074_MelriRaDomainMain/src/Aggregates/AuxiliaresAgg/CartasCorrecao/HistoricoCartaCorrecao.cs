/*
 * Models history entries recording changes in a correction letter's situation. The base entry
 * validates its situation and user and then stores the situation, reason, user and timestamp. The
 * processed subclass also holds a status code and protocol, and its factory derives the situation
 * from that code.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao
{
    public class HistoricoCartaCorrecao
    {
        /// <summary>
        /// Setters are protected, so values are fixed at construction by this class or its
        /// subclass.
        /// </summary>
        public virtual SituacaoCartaCorrecao Situacao { get; protected set; }
        public virtual string Motivo { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }

        public HistoricoCartaCorrecao(string nomeUsuario, SituacaoCartaCorrecao situacao, string motivo, DateTime dataHora)
        {
            // The situation must be non-null, and the user name must have at least one character,
            // so an empty name is rejected. The reason is not checked and may be null.
            AssertionConcern.AssertArgumentNotNull(situacao, string.Format(Messages.exception_NaoPodeSerNulo, "situacao", GetType().Name));
            AssertionConcern.AssertArgumentLength(nomeUsuario, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "nomeUsuario", GetType().Name));

            Situacao = situacao;
            Motivo = motivo;
            NomeUsuario = nomeUsuario;
            DataHora = dataHora;
        }

        public static HistoricoCartaCorrecao Criar(string nomeUsuario, SituacaoCartaCorrecao situacao, string motivo, DateTime dataHora)
        {
            return new HistoricoCartaCorrecao(nomeUsuario, situacao, motivo, dataHora);
        }

        public HistoricoCartaCorrecao() { }
    }

    public partial class HistoricoCartaCorrecaoProcessada : HistoricoCartaCorrecao
    {
        public static HistoricoCartaCorrecaoProcessada Criar(string usuario, int codigoStatus, string motivo, string protocolo, DateTime dataHora)
        {
            // Only status code 135 yields Autorizada; every other code, including zero or negative
            // values, is recorded as Rejeitada.
            var situacaoCartaCorrecao = codigoStatus == 135 ? SituacaoCartaCorrecao.Autorizada : SituacaoCartaCorrecao.Rejeitada;
            return new HistoricoCartaCorrecaoProcessada(usuario, situacaoCartaCorrecao, codigoStatus, motivo, protocolo, dataHora);
        }

        public virtual int CodigoStatus { get; protected set; }
        public virtual string Protocolo { get; protected set; }

        public HistoricoCartaCorrecaoProcessada() { }
    }
}
