/*
 * Stores a paused pre-fiscal document as its own entity, tagged with the collection name
 * "PreDocumentoFiscalPausados".
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    [CollectionName("PreDocumentoFiscalPausados")]
    public class PreDocumentoFiscalPausado : EntityBase
    {
        public static PreDocumentoFiscalPausado Criar(PreDocumentoFiscal preDocumentoFiscal) =>
            new PreDocumentoFiscalPausado(preDocumentoFiscal);

        /// <summary>
        /// Each construction generates a new ObjectId, so pausing the same document twice yields
        /// two separate entries.
        /// </summary>
        public PreDocumentoFiscalPausado(PreDocumentoFiscal preDocumentoFiscal) : base(ObjectId.GenerateNewId())
        {
            PreDocumentoFiscal = preDocumentoFiscal;
        }

        public PreDocumentoFiscal PreDocumentoFiscal { get; protected set; }
    }
}
