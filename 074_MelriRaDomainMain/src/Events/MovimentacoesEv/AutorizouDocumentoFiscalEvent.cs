/*
 * Entity event for an authorized DocumentoFiscalEletronico, which is kept in this class's own
 * readonly field and exposed by the DocumentoFiscalEletronico property.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class AutorizouDocumentoFiscalEvent : EntityEvent<DocumentoFiscalEletronico>
    {
        private readonly DocumentoFiscalEletronico _documentoFiscalEletronico;
        public virtual DocumentoFiscalEletronico DocumentoFiscalEletronico { get { return _documentoFiscalEletronico; } }

        /// <summary>
        /// Chains to the parameterless constructor through this() rather than passing the document
        /// to base(entity), so callers read it through the DocumentoFiscalEletronico property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AutorizouDocumentoFiscalEvent(DocumentoFiscalEletronico documentoFiscal, bool exportouSped, bool emitidoForaSistema) : this()
        {
            _documentoFiscalEletronico = documentoFiscal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AutorizouDocumentoFiscalEvent() { }
    }
}
