/*
 * Produces the Registro50 record for one electronic fiscal document and nests in it the Registro53
 * and Registro54 records, which their own builders build from the same document and movement
 * lookup. Each fluent setter returns a copy of the builder, and CriarRegistros50 reads both values
 * only when it is called, so both setters must run first.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro50Builder
    {
        public virtual DocumentoFiscalEletronico DocumentoFiscal { get; protected set; }
        /// <summary>
        /// Maps a movement id to its Movimentacao. This builder never calls it and only passes it
        /// on to the child builders.
        /// </summary>
        public virtual System.Func<ObjectId, Movimentacao> ActionObterMovimentacaoPorId { get; protected set; }

        private Registro50Builder() { }
        private Registro50Builder(DocumentoFiscalEletronico documentofiscal, System.Func<ObjectId, Movimentacao> actionobtermovimentacaoporid)
        {
            DocumentoFiscal = documentofiscal;
            ActionObterMovimentacaoPorId = actionobtermovimentacaoporid;
        }

        protected virtual Registro50Builder Build() => new Registro50Builder(DocumentoFiscal, ActionObterMovimentacaoPorId);

        public static Registro50Builder Criar() => new Registro50Builder();

        public virtual Registro50Builder ComDocumentoFiscal(DocumentoFiscalEletronico documentofiscal)
        {
            DocumentoFiscal = documentofiscal;
            return Build();
        }

        public virtual Registro50Builder ComActionObterMovimentacaoPorId(System.Func<ObjectId, Movimentacao> actionobtermovimentacaoporid)
        {
            ActionObterMovimentacaoPorId = actionobtermovimentacaoporid;
            return Build();
        }

        public virtual IEnumerable<Registro50> CriarRegistros50()
        {
            // With no document the result is empty rather than a list holding one blank record.
            // Otherwise it always holds exactly one Registro50.
            if (DocumentoFiscal.IsNull())
                return Enumerable.Empty<Registro50>();

            return new List<Registro50>()
            {
                Registro50.Criar().ComDescricaoComplementar(DocumentoFiscal.ObservacaoInteresseFisco)
                                  .ComRegistros53(Registro53Builder.Criar().ComDocumentoFiscal(DocumentoFiscal).ComActionObterMovimentacaoPorId(ActionObterMovimentacaoPorId).CriarRegistros53())
                                  .ComRegistros54(Registro54Builder.Criar().ComDocumentoFiscal(DocumentoFiscal).ComActionObterMovimentacaoPorId(ActionObterMovimentacaoPorId).CriarRegistros54())
            };
        }
    }
}
