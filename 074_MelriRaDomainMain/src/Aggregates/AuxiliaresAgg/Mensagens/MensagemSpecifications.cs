/*
 * Builds reusable filters over Mensagem as specification objects. Static factories wrap a single
 * predicate in DirectSpecification, and extension overloads join an existing specification to one
 * of those factories through AndSpecification or OrSpecification, so callers can chain conditions
 * fluently.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Mensagens
{
    public static class MensagemSpecifications
    {
        #region DirectSpecification

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Mensagem> PorNaoAtendida()
        {
            // Since no DateTime lies below MinValue, this matches only messages whose attendance
            // timestamp still holds the default value, meaning it was never set.
            return new DirectSpecification<Mensagem>(x => x.DataHoraAtendimento <= System.DateTime.MinValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Mensagem> PorNaoAtendida(this ISpecification<Mensagem> specification)
        {
            // Narrows the incoming specification, so a message must satisfy both it and the
            // unattended condition.
            return new AndSpecification<Mensagem>(specification, PorNaoAtendida());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Mensagem> PorIdentificador(this ISpecification<Mensagem> specification, string identificador)
        {
            return new AndSpecification<Mensagem>(specification, PorIdentificador(identificador));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Mensagem> PorIdentificador(string identificador)
        {
            return new DirectSpecification<Mensagem>(x => x.Identificador.Equals(identificador));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Mensagem> PorTipoMensagemNotificacao(TipoMensagemNotificacao tipoMensagemNotificacao)
        {
            return new DirectSpecification<Mensagem>(x => x.TipoMensagemNotificacao.Equals(tipoMensagemNotificacao));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Mensagem> PorId(string id)
        {
            // The string id is converted by HelperObjectId.TryParseReferencia before it is
            // compared with the stored Id.
            return new DirectSpecification<Mensagem>(x => x.Id.Equals(HelperObjectId.TryParseReferencia(id)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Mensagem> PorIds(IEnumerable<ObjectId> ids)
        {
            // The lambda captures the ids sequence rather than copying it, so the sequence is read
            // when the predicate runs, and an empty sequence matches no message.
            return new DirectSpecification<Mensagem>(x => ids.Contains(x.Id));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ISpecification<Mensagem> OrPorId(this ISpecification<Mensagem> specification, string id)
        {
            // Widens rather than narrows: a message passes if it meets the existing specification
            // or has the given id.
            return new OrSpecification<Mensagem>(specification, PorId(id));
        }

        #endregion DirectSpecification
    }
}
