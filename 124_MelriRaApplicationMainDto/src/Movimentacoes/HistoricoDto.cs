/*
 * Records one history entry of a movement: the situation it moved to, the user, a note, reference
 * and access-key strings, an authorization protocol, two timestamps, a cancellation-reason code
 * and an offline flag. Every string starts empty and the situation starts as a new
 * SituacaoMovimentacaoDto. Each reference setter throws ArgumentNullException on null, so
 * ToDescricao can format these fields without null checks.
 */
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(HistoricoDtoNull))]
    public class HistoricoDto
    {
        private SituacaoMovimentacaoDto _situacaoMovimentacao = new SituacaoMovimentacaoDto();
        private string _nomeUsuario = string.Empty;
        private string _observacao = string.Empty;
        private string _chaveAcessoCorreta = string.Empty;
        private string _movimentacaoReferencia = string.Empty;
        private string _protocoloAutorizacao = string.Empty;

        public virtual SituacaoMovimentacaoDto SituacaoMovimentacao 
        { 
            get { return _situacaoMovimentacao; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _situacaoMovimentacao = value;
            }
        }
        public virtual string NomeUsuario 
        { 
            get { return _nomeUsuario; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _nomeUsuario = value;
            }
        }
        public virtual string Observacao 
        { 
            get { return _observacao; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _observacao = value;
            }
        }
        public virtual string ChaveAcessoCorreta 
        { 
            get { return _chaveAcessoCorreta; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _chaveAcessoCorreta = value;
            }
        }
        public virtual string MovimentacaoReferencia 
        { 
            get { return _movimentacaoReferencia; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _movimentacaoReferencia = value;
            }
        }
        public virtual DateTime DataHora { get; set; }
        /// <summary>
        /// Joins the user, the situation description, the note and DataHora with " - ", and the
        /// interpolation renders DataHora in the current culture. With empty user, description and
        /// note, the result still keeps all three separators, as in " -  -  - " followed by the
        /// date.
        /// </summary>
        public virtual string ToDescricao => $"{NomeUsuario} - {SituacaoMovimentacao.Descricao} - {Observacao} - {DataHora}";
        public virtual string ProtocoloAutorizacao 
        { 
            get { return _protocoloAutorizacao; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                _protocoloAutorizacao = value;
            }
        }
        /// <summary>
        /// DataHora and DataHoraRegistroEvento are independent and unguarded, and each reads as
        /// DateTime.MinValue until assigned.
        /// </summary>
        public virtual DateTime DataHoraRegistroEvento { get; set; }
        /// <summary>
        /// This is a plain int code with no range check; it reads as zero until assigned.
        /// </summary>
        public virtual int MotivoCancelamento { get; set; }
        public virtual bool Offline { get; set; }
    }
}
