/*
 * Turns the electronic invoices linked to one electronic transport document into Nct records for
 * the Fortes Fiscal export. Callers take the shared instance from GetInstance, store a document
 * with ComConhecimentoTransporte and then call Build, which reads whichever document was stored
 * last, so the store must come first.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.ConhecimentosTransporte
{
    public class NotasFiscaisConhecimentoTransporteEletronicoBuilder
    {
        #region Fields

        /// <summary>
        /// Created on the first GetInstance call and reused afterwards, so a document stored by one
        /// caller stays in place for the next until it is replaced.
        /// </summary>
        private static NotasFiscaisConhecimentoTransporteEletronicoBuilder _instance;
        private ConhecimentoTransporteEletronico _conhecimentoTransporte;

        #endregion

        #region Construtors
        private NotasFiscaisConhecimentoTransporteEletronicoBuilder()
        {
        }
        #endregion

        #region Methods

        public virtual ConhecimentoTransporteEletronico ConhecimentoTransporte
        {
            get { return _conhecimentoTransporte; }
            protected set { _conhecimentoTransporte = value; }
        }

        public static NotasFiscaisConhecimentoTransporteEletronicoBuilder GetInstance()
        {
            return _instance ?? (_instance = new NotasFiscaisConhecimentoTransporteEletronicoBuilder());
        }

        public virtual NotasFiscaisConhecimentoTransporteEletronicoBuilder ComConhecimentoTransporte(ConhecimentoTransporteEletronico conhecimentoTransporte)
        {
            ConhecimentoTransporte = conhecimentoTransporte;
            return this;
        }

        /// <summary>
        /// Maps each invoice, in order, to one Nct, turning its number into text and leaving the
        /// subseries null; a document with two invoices yields two records. Throws if no document
        /// has been stored.
        /// </summary>
        public virtual IEnumerable<Nct> Build()
        {
            return ConhecimentoTransporte.NotasFiscaisEletronicas.Select(x => Nct.Criar()
                .ComModelo(x.Modelo)
                .ComSerie(x.Serie)
                .ComSubserie(null)
                .ComNumero(x.Numero.ToString())
                .ComDataEmissao(x.DataEmissao)
                .ComValorTotal(x.ValorTotalNota)
                .ComChaveEletronica(x.ChaveAcesso)).ToListEmptyWhenNull();
        }

        #endregion
    }
}
