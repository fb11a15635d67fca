/*
 * Models one posting on a ticket, paired with a null-object subclass whose getters always return
 * fixed defaults. KnownType lets a data contract serializer accept that subclass where the base
 * type is declared.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(LancamentoTicketDtoNull))]
    public class LancamentoTicketDto
    {
        public virtual CodigoDescricaoDto SituacaoLancamentoTicket { get; set; } = new CodigoDescricaoDto();
        public virtual string NomeUsuario { get; set; } = string.Empty;
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        public virtual string Observacao { get; set; } = string.Empty;
        public virtual string ReferenciaTicketGerado { get; set; } = string.Empty;
    }

    public class LancamentoTicketDtoNull : LancamentoTicketDto
    {
        /// <summary>
        /// Each override replaces only the getter, and the base setter is inherited, so writes are
        /// stored but never returned.
        /// </summary>
        public override CodigoDescricaoDto SituacaoLancamentoTicket
        {
            // A new CodigoDescricaoDto is built on every read, so changes made to the returned
            // object are lost.
            get { return new CodigoDescricaoDto(); }
        }

        public override string NomeUsuario
        {
            get { return string.Empty; }
        }

        public override DateTime DataHora
        {
            get { return DateTime.MinValue; }
        }

        public override string Observacao
        {
            get { return string.Empty; }
        }

        public override string ReferenciaTicketGerado
        {
            get { return string.Empty; }
        }
    }
}
