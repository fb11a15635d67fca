/*
 * A ObjetoZenrizoDominio subtype tagged MOVIMENTACAO by its constructor. It has the same
 * Referencia, Numero, Modelo and ChaveAcesso members as the manifest subtype, so a filter on
 * Referencia works the same way for both.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoDominio
{
    public class MovimentacaoSincronizacaoZenrizoDominio : ObjetoZenrizoDominio
    {
        public MovimentacaoSincronizacaoZenrizoDominio()
        {
            // The tag is set in the constructor, so each instance's TipoObjetoZenrizoDominio
            // follows from its class.
            TipoObjetoZenrizoDominio = TipoObjetoZenrizoDominio.MOVIMENTACAO;
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(Referencia), Messages.exception_NaoPodeSerNulo);
        }

        /// <summary>
        /// IndexAttribute names Referencia as an index key, and PorReferencia matches on it.
        /// </summary>
        [IndexAttribute("Referencia")]
        public virtual ObjectId Referencia { get; protected set; }

        public virtual long Numero { get; protected set; }

        public virtual string Modelo { get; protected set; }

        public virtual string ChaveAcesso { get; protected set; }
    }
}
