/*
 * Builds the document-related records of a Sintegra file from a set of movements. Init stores four
 * static escrituração flags and keeps only the DocumentoFiscal items, and the fluent Com… methods
 * switch optional records on. Build then delegates to the ArquivoSintegraRegistro50/51/53/54/61
 * helpers in a fixed order. Per-document records are written first, in parallel, and the register
 * 61 block for manual and consumer notes is written last.
 */
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    public class ArquivoSintegraBuilderDocumentoFiscal
    {
        /// <summary>
        /// These four flags are static, set by Init and read by every instance, so a later Init
        /// call changes them for builders created earlier too.
        /// </summary>
        private static bool zerarValoresIcmsEntradas;
        private static bool escriturarReducaoComoIsentoNaoTributado;
        private static bool escriturarFcpNoRegistro54;
        private static bool escriturarPisCofinsNoRegistro54;
        private readonly System.Collections.Generic.IEnumerable<DocumentoFiscal> documentosFiscais;
        private bool simplesNacional;

        private ArquivoSintegraBuilderDocumentoFiscal(System.Collections.Generic.IEnumerable<Movimentacao> documentosFiscais)
        {
            // OfType drops every Movimentacao that is not a DocumentoFiscal, and the filtered
            // sequence is turned into a list here.
            this.documentosFiscais = HelperIEnumerable.ToListEmptyWhenNull(documentosFiscais.OfType<DocumentoFiscal>());
        }

        public ArquivoSintegraBuilderDocumentoFiscal()
        {
        }

        public virtual System.Collections.Generic.IEnumerable<DocumentoFiscal> DocumentosFiscais
        {
            get { return documentosFiscais; }
        }

        public virtual bool GerarRegistro51 { get; private set; }

        public virtual bool GerarRegistro53 { get; private set; }

        public virtual bool GerarRegistro61 { get; private set; }

        public virtual bool GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 { get; private set; }

        /// <summary>
        /// Init must be called first, since it sets the static flags and creates the only instance
        /// that holds documents. The Com… calls then configure that instance before Build.
        /// </summary>
        public static ArquivoSintegraBuilderDocumentoFiscal Init(System.Collections.Generic.IEnumerable<Movimentacao> documentosFiscais, bool zerarValoresIcmsEntradas, bool escriturarReducaoComoIsentoNaoTributado, bool escriturarFcpNoRegistro54, bool escriturarPisCofinsNoRegistro54)
        {
            ArquivoSintegraBuilderDocumentoFiscal.zerarValoresIcmsEntradas = zerarValoresIcmsEntradas;
            ArquivoSintegraBuilderDocumentoFiscal.escriturarReducaoComoIsentoNaoTributado = escriturarReducaoComoIsentoNaoTributado;
            ArquivoSintegraBuilderDocumentoFiscal.escriturarFcpNoRegistro54 = escriturarFcpNoRegistro54;
            ArquivoSintegraBuilderDocumentoFiscal.escriturarPisCofinsNoRegistro54 = escriturarPisCofinsNoRegistro54;
            return new ArquivoSintegraBuilderDocumentoFiscal(documentosFiscais);
        }

        public virtual ArquivoSintegraBuilderDocumentoFiscal ComRegistro51(bool gerarRegistro51)
        {
            GerarRegistro51 = gerarRegistro51;
            return this;
        }

        public virtual ArquivoSintegraBuilderDocumentoFiscal ComRegistro53(bool gerarRegistro53)
        {
            GerarRegistro53 = gerarRegistro53;
            return this;
        }

        /// <summary>
        /// simplesNacional and the isento/não tributado switch are read only inside Registro61, and
        /// only when gerarRegistro61 is true.
        /// </summary>
        public virtual ArquivoSintegraBuilderDocumentoFiscal ComRegistro61(bool gerarRegistro61, bool simplesNacional, bool gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61)
        {
            this.simplesNacional = simplesNacional;
            GerarRegistro61 = gerarRegistro61;
            GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 = gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61;
            return this;
        }

        public virtual void Build(SintegraDefault sintegra)
        {
            RegistrosComuns(sintegra);
            Registro61(sintegra);
        }

        private void RegistrosComuns(SintegraDefault sintegra)
        {
            // Because && binds tighter than ||, purchase notes are skipped when their Situacao is
            // Cancelado, while electronic notes pass whatever their situation. The selected
            // documents are handled concurrently, all writing into the same sintegra.
            Parallel.ForEach(DocumentosFiscais.Where(documentoFiscal => documentoFiscal is NotaFiscalCompra && !(documentoFiscal.Situacao is Cancelado) || documentoFiscal is NotaFiscalEletronica),
                documentoFiscal => { RegistrosComuns(documentoFiscal, sintegra); });
        }

        private void RegistrosComuns(DocumentoFiscal documentoFiscal, SintegraDefault sintegra)
        {
            // Records 50 and 54 are written for every selected document, and 51 and 53 are added
            // between them only when their switches are on.
            ArquivoSintegraRegistro50.GerarRegistro50(documentoFiscal, sintegra, zerarValoresIcmsEntradas, escriturarReducaoComoIsentoNaoTributado);
            if (GerarRegistro51)
            {
                ArquivoSintegraRegistro51.GerarRegistro51(documentoFiscal, sintegra);
            }
            if (GerarRegistro53)
            {
                ArquivoSintegraRegistro53.GerarRegistro53(documentoFiscal, sintegra);
            }
            ArquivoSintegraRegistro54.GerarRegistro54(documentoFiscal, sintegra, zerarValoresIcmsEntradas, escriturarFcpNoRegistro54, escriturarPisCofinsNoRegistro54);
        }

        /// <summary>
        /// Manual and consumer electronic notes reach only this method, never RegistrosComuns.
        /// </summary>
        private void Registro61(SintegraDefault sintegra)
        {
            if (!GerarRegistro61) return;
            // This is a deferred query, so the filter is evaluated again by each of the two calls
            // that follow.
            var notaFiscalManual = DocumentosFiscais.Where(documentoFiscal => documentoFiscal is NotaFiscalManual || documentoFiscal is NotaFiscalConsumidorEletronica);
            ArquivoSintegraRegistro61.GerarRegistro61(notaFiscalManual, sintegra, simplesNacional, GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61);
            ArquivoSintegraRegistro61.GerarRegistro61R(notaFiscalManual, sintegra);
        }
    }
}
