/*
 * A ObjetoZenrizoDominio subtype whose constructor fixes its type tag to
 * ManifestoEletronicoDocumentoFiscal. It carries a Referencia ObjectId plus a number, model and
 * access key, all settable only from this class or subclasses.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoDominio
{
    public class ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoDominio : ObjetoZenrizoDominio
    {
        public ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoDominio()
        {
            // Every instance gets this tag without the caller setting it, so the stored tag always
            // matches the concrete class.
            TipoObjetoZenrizoDominio = TipoObjetoZenrizoDominio.ManifestoEletronicoDocumentoFiscal;
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(Referencia), Messages.exception_NaoPodeSerNulo);
        }

        /// <summary>
        /// IndexAttribute marks Referencia as an index key, and
        /// ObjetoZenrizoDominioSpecifications.PorReferencia filters on this field.
        /// </summary>
        [IndexAttribute("Referencia")]
        public virtual ObjectId Referencia { get; protected set; }

        public virtual long Numero { get; protected set; }

        public virtual string Modelo { get; protected set; }

        public virtual string ChaveAcesso { get; protected set; }
    }
}
