/*
 * Lays out and manages a per-issuer folder tree for electronic fiscal document XML and printed
 * files, rooted at the running executable's folder, and offers methods to write, read, move, find
 * and delete those files. The constructor fixes the issuer identifier that every path uses and
 * creates the fixed folders. Month folders named yyyyMM are built on demand by private Obter...
 * helpers, each of which creates its folder before returning it; the one exception is the public
 * ObterPastaEnviadoAnoMes. Many methods take an access key and derive both the document type (from
 * the model digits) and the month folder from it. That is why a file written by
 * GerarArquivoAutorizado can later be found by the ObterProc..., ObterXml... and MoverXml methods.
 * Cancellation methods write the cancel record into a Canceladas folder and then move the matching
 * authorized files there out of Autorizados, with serialization and reading going through
 * HelperXml.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Util
{
    using File = System.IO.File;

    /// <summary>
    /// Holds no state besides the issuer identifier; every folder path is recomputed from the
    /// executable folder on each property read, so nothing is cached.
    /// </summary>
    public class GeradorArquivos
    {
        /// <summary>
        /// Issuer identifier used as a folder name under both DFe and Impressos; Path.Combine
        /// throws on null, so a null value makes the constructor fail while creating folders.
        /// </summary>
        private readonly String _cnpjEmitente;

        public GeradorArquivos(String cnpjEmitente)
        {
            _cnpjEmitente = cnpjEmitente;

            // Creates the fixed folders at construction so the Erro, EmProcessamento and
            // ConsultaSituacao writers can save without checking; month folders are not created
            // here.
            CriarPastas();
        }

        private void CriarPastas()
        {
            // Parents come before children, although Directory.CreateDirectory would also create
            // any missing parent folders on its own.
            CriarPasta(PastaDFe);
            CriarPasta(PastaEmitente);
            CriarPasta(PastaErro);
            CriarPasta(PastaEnviado);
            CriarPasta(PastaEmProcessamento);
            CriarPasta(PastaConsultaSituacao);
        }

        private void CriarPasta(String pasta)
        {
            // Directory.CreateDirectory does nothing for a folder that already exists, so this
            // check only avoids that call.
            if (!Directory.Exists(pasta))
                Directory.CreateDirectory(pasta);
        }

        private String PastaExecutavel
        {
            // Folder of the process's main executable, not the current working directory; when
            // this code runs inside a host process the result is the host's folder.
            get { return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName); }
        }

        private String PastaDFe
        {
            get { return Path.Combine(PastaExecutavel, "DFe"); }
        }

        private String PastaImpressosEmitente
        {
            // Printed output sits beside DFe rather than inside it, as <exe>/Impressos/<issuer>.
            get { return Path.Combine(PastaExecutavel, "Impressos", _cnpjEmitente); }
        }

        private String PastaEmitente
        {
            get { return Path.Combine(PastaDFe, _cnpjEmitente); }
        }

        private String PastaErro
        {
            get { return Path.Combine(PastaEmitente, "Erro"); }
        }

        private String PastaEnviado
        {
            get { return Path.Combine(PastaEmitente, "Enviado"); }
        }

        private String PastaEmProcessamento
        {
            // EmProcessamento and ConsultaSituacao sit inside Enviado, next to the per-type
            // folders that ObterPastaEnviadoAnoMes builds.
            get { return Path.Combine(PastaEnviado, "EmProcessamento"); }
        }

        private String PastaConsultaSituacao
        {
            get { return Path.Combine(PastaEnviado, "ConsultaSituacao"); }
        }

        /// <summary>
        /// Builds Enviado/&lt;type description&gt;/&lt;anoMes&gt;/Canceladas and creates it. A null
        /// or blank anoMes falls back to the current local month, so a caller that omits it files
        /// into the month of the call, not the month of the document.
        /// </summary>
        private String ObterPastaCanceladas(TipoDocumento tipoDocumento, String anoMes = null)
        {
            if (String.IsNullOrWhiteSpace(anoMes))
                anoMes = DateTime.Now.ToString("yyyyMM");

            string pasta = Path.Combine(ObterPastaEnviadoAnoMes(tipoDocumento, anoMes), "Canceladas");

            CriarPasta(pasta);

            return pasta;
        }

        /// <summary>
        /// Same layout as the Canceladas folder but ending in Econf, with the same current-month
        /// fallback.
        /// </summary>
        private String ObterPastaEconf(TipoDocumento tipoDocumento, String anoMes = null)
        {
            if (String.IsNullOrWhiteSpace(anoMes))
                anoMes = DateTime.Now.ToString("yyyyMM");

            string pasta = Path.Combine(ObterPastaEnviadoAnoMes(tipoDocumento, anoMes), "Econf");

            CriarPasta(pasta);

            return pasta;
        }

        /// <summary>
        /// Autorizados folder for a type and month, created on demand. Because every lookup by
        /// access key reaches the folder through here, a month that never had files yields an empty
        /// listing instead of DirectoryInfo.GetFiles throwing DirectoryNotFoundException.
        /// </summary>
        private String ObterPastaAutorizados(TipoDocumento tipoDocumento, String anoMes = null)
        {
            if (String.IsNullOrWhiteSpace(anoMes))
                anoMes = DateTime.Now.ToString("yyyyMM");

            string pasta = Path.Combine(ObterPastaEnviadoAnoMes(tipoDocumento, anoMes), "Autorizados");

            CriarPasta(pasta);

            return pasta;
        }

        /// <summary>
        /// PDF files go under Impressos/&lt;issuer&gt;/&lt;type description&gt;/&lt;anoMes&gt;/PDF,
        /// with the same current-month fallback for a blank anoMes.
        /// </summary>
        private String ObterPastaImpressosPdf(TipoDocumento tipoDocumento, String anoMes = null)
        {
            if (String.IsNullOrWhiteSpace(anoMes))
                anoMes = DateTime.Now.ToString("yyyyMM");

            string pasta = Path.Combine(PastaImpressosEmitente, HelperEnum.RetornarDescricao(tipoDocumento), anoMes, "PDF");

            CriarPasta(pasta);

            return pasta;
        }

        /// <summary>
        /// XML counterpart of the PDF folder, differing only in the last path segment.
        /// </summary>
        private String ObterPastaImpressosXml(TipoDocumento tipoDocumento, String anoMes = null)
        {
            if (String.IsNullOrWhiteSpace(anoMes))
                anoMes = DateTime.Now.ToString("yyyyMM");

            string pasta = Path.Combine(PastaImpressosEmitente, HelperEnum.RetornarDescricao(tipoDocumento), anoMes, "XML");

            CriarPasta(pasta);

            return pasta;
        }

        /// <summary>
        /// Unlike the other month helpers, this only builds the path and does not create the
        /// folder, and anoMes is used as given with no fallback.
        /// </summary>
        public String ObterPastaEnviadoAnoMes(TipoDocumento tipoDocumento, String anoMes)
        {
            return Path.Combine(PastaEnviado, HelperEnum.RetornarDescricao(tipoDocumento), anoMes);
        }

        /// <summary>
        /// These public ...AnoMes wrappers expose the private helpers, so a null or blank anoMes
        /// passed here still selects the current month.
        /// </summary>
        public String ObterPastaImpressosPdfAnoMes(TipoDocumento tipoDocumento, String anoMes)
        {
            return ObterPastaImpressosPdf(tipoDocumento, anoMes);
        }

        public String ObterPastaImpressosXmlAnoMes(TipoDocumento tipoDocumento, String anoMes)
        {
            return ObterPastaImpressosXml(tipoDocumento, anoMes);
        }

        public String ObterPastaAutorizadosAnoMes(TipoDocumento tipoDocumento, String anoMes)
        {
            return ObterPastaAutorizados(tipoDocumento, anoMes);
        }

        public String ObterPastaCanceladasAnoMes(TipoDocumento tipoDocumento, String anoMes)
        {
            return ObterPastaCanceladas(tipoDocumento, anoMes);
        }

        /// <summary>
        /// Forwards to the private ObterPastaContingenciasRejeiadas, which creates the folder.
        /// </summary>
        public String ObterPastaContingenciasRejeitadas(TipoDocumento tipoDocumento, String anoMes)
        {
            return ObterPastaContingenciasRejeiadas(tipoDocumento, anoMes);
        }

        /// <summary>
        /// Path.Combine with a single argument returns it unchanged, so the result is just the
        /// created XmlNotasDeEntrada/&lt;anoMes&gt; folder.
        /// </summary>
        public String ObterPastaXmlNotasDeEntradaAnoMes(String anoMes)
        {
            return Path.Combine(ObterPastaXmlNotasDeEntrada(anoMes));
        }

        public String ObterPastaXmlConhecimentoTransporteEletronicoDeEntradaAnoMes(String anoMes)
        {
            return Path.Combine(ObterPastaXmlConhecimentoTransporteEletronicoDeEntrada(anoMes));
        }

        /// <summary>
        /// Incoming NF-e copies are filed under the issuer rather than Enviado, with no
        /// document-type level: &lt;issuer&gt;/XmlNotasDeEntrada/&lt;anoMes&gt;. There is no
        /// blank-month fallback, and a null anoMes makes Path.Combine throw.
        /// </summary>
        private string ObterPastaXmlNotasDeEntrada(String anoMes)
        {
            string pasta = Path.Combine(PastaEmitente, "XmlNotasDeEntrada", anoMes);

            CriarPasta(pasta);

            return pasta;
        }

        /// <summary>
        /// Same shape as the NF-e entry folder; both the CTeProc and CTeOSProc copies are saved
        /// here.
        /// </summary>
        private string ObterPastaXmlConhecimentoTransporteEletronicoDeEntrada(String anoMes)
        {
            string pasta = Path.Combine(PastaEmitente, "XmlConhecimentoTransporteEletronicoDeEntrada", anoMes);

            CriarPasta(pasta);

            return pasta;
        }

        /// <summary>
        /// No blank-month fallback: anoMes is used as given.
        /// </summary>
        private string ObterPastaContingenciasRejeiadas(TipoDocumento tipoDocumento, String anoMes)
        {
            string pasta = Path.Combine(PastaEnviado, HelperEnum.RetornarDescricao(tipoDocumento), anoMes, "ContingenciasRejeitadas");

            CriarPasta(pasta);

            return pasta;
        }

        /// <summary>
        /// Always uses the current month, so a file written here is found by
        /// ObterCaminhoArquivoInutilizacao only while the month has not changed.
        /// </summary>
        private string ObterPastaInutilizados(TipoDocumento tipoDocumento)
        {
            string pasta = Path.Combine(PastaEnviado, HelperEnum.RetornarDescricao(tipoDocumento), DateTime.Now.ToString("yyyyMM"),
                                       "Inutilizados");

            CriarPasta(pasta);

            return pasta;
        }

        /// <summary>
        /// Denegados also takes the month at call time, not from the document.
        /// </summary>
        private string ObterPastaDenegados(TipoDocumento tipoDocumento)
        {
            string pasta = Path.Combine(PastaEnviado, HelperEnum.RetornarDescricao(tipoDocumento), DateTime.Now.ToString("yyyyMM"), "Denegados");

            CriarPasta(pasta);

            return pasta;
        }

        /// <summary>
        /// The download folder is per issuer and per current month, with no document-type level.
        /// </summary>
        private string ObterPastaDownload()
        {
            string pasta = Path.Combine(PastaEmitente, "Download", DateTime.Now.ToString("yyyyMM"));

            CriarPasta(pasta);

            return pasta;
        }

        public TipoDocumento ObterTipoDocumentoPorChaveAcesso(string chaveAcesso)
        {
            // Takes the two characters at offset 20 of the key, which is the document model field
            // in the standard 44-digit access key layout.
            string tipoDoc = HelperString.CopiarTexto(chaveAcesso, 20, 2, true);

            // Model 55 maps to NFe, 65 to NFCe, 57 and 67 to CTe, and 58 to MDFe; any other value
            // falls through to SAT.
            switch (tipoDoc)
            {
                case "55":
                    return TipoDocumento.NFe;
                case "65":
                    return TipoDocumento.NFCe;
                case "57":
                case "67":
                    return TipoDocumento.CTe;
                case "58":
                    return TipoDocumento.MDFe;
            }
            return TipoDocumento.SAT;
        }

        public string ObterAnoMesPorChaveAcesso(String chaveAcesso)
        {
            // Prefixes "20" to the four characters at offset 2, the key's two-digit year and
            // month. Key digits YYMM at that position give "20YYMM", which matches the yyyyMM
            // month folders used elsewhere.
            var anoMes = String.Format("20{0}", HelperString.CopiarTexto(chaveAcesso, 2, 4, true));

            return anoMes;
        }

        public void GerarArquivoDeErros(string nomeArquivo, string conteudo)
        {
            // Writes plain text rather than serialized XML, using Encoding.Default, whose code
            // page depends on the runtime and machine; an existing file with the same name is
            // overwritten.
            File.WriteAllText(Path.Combine(PastaErro, nomeArquivo), conteudo, System.Text.Encoding.Default);
        }

        public void GerarArquivoDeErros<T>(string nomeArquivo, T objeto)
        {
            // This generic overload serializes the object through HelperXml into the same Erro
            // folder.
            HelperXml.GerarArquivo(objeto, Path.Combine(PastaErro, nomeArquivo));
        }

        public void GerarArquivoProcessamento<T>(string nomeArquivo, T objeto)
        {
            // EmProcessamento holds in-flight objects by name. LerArquivoProcessamento reads them
            // back and RemoverArquivoProcessamento deletes them, so all three calls must use the
            // same nomeArquivo.
            HelperXml.GerarArquivo(objeto, Path.Combine(PastaEmProcessamento, nomeArquivo));
        }

        public void GerarArquivoConsultaSituacao<T>(string nomeArquivo, T objeto)
        {
            HelperXml.GerarArquivo(objeto, Path.Combine(PastaConsultaSituacao, nomeArquivo));
        }

        public T LerArquivoConsultaSituacao<T>(string nomeArquivo)
        {
            // The cast only succeeds when the file was written from, and deserializes as, the same
            // type T.
            return (T)HelperXml.Ler(Path.Combine(PastaConsultaSituacao, nomeArquivo), typeof(T));
        }

        public T LerArquivoProcessamento<T>(string nomeArquivo)
        {
            return (T)HelperXml.Ler(Path.Combine(PastaEmProcessamento, nomeArquivo), typeof(T));
        }

        public T LerArquivoDaPastaAutorizado<T>(string nomeArquivo, TipoDocumento tipoDocumento, string anoMes)
        {
            // anoMes must be the month used when the file was written; GerarArquivoAutorizado
            // takes that month from the access key.
            return (T)HelperXml.Ler(Path.Combine(ObterPastaAutorizadosAnoMes(tipoDocumento, anoMes), nomeArquivo), typeof(T));
        }

        public void RemoverArquivoProcessamento(string nomeArquivo)
        {
            HelperXml.RemoverArquivo(Path.Combine(PastaEmProcessamento, nomeArquivo));
        }

        public void GerarArquivoAutorizado<T>(string nomeArquivo, T objeto, TipoDocumento tipoDocumento, string chaveAcesso)
        {
            // The month folder comes from the access key, not from the current date, so the file
            // lands where the key-based lookups search.
            HelperXml.GerarArquivo(objeto, Path.Combine(ObterPastaAutorizados(tipoDocumento, ObterAnoMesPorChaveAcesso(chaveAcesso)), nomeArquivo));
        }

        public void GerarArquivoAutorizado(string nomeArquivo, string conteudo, TipoDocumento tipoDocumento, string chaveAcesso)
        {
            // This string overload hands raw XML text to HelperXml.CriarArquivoXml instead of
            // serializing an object.
            HelperXml.CriarArquivoXml(conteudo, Path.Combine(ObterPastaAutorizados(tipoDocumento, ObterAnoMesPorChaveAcesso(chaveAcesso)), nomeArquivo));
        }

        public void GerarArquivoCancelado<T>(string chaveAcesso, string nomeArquivo, T objeto, TipoDocumento tipoDocumento)
        {
            // The cancellation record goes into the current month's Canceladas folder, since no
            // anoMes is passed.
            HelperXml.GerarArquivo(objeto, Path.Combine(ObterPastaCanceladas(tipoDocumento), nomeArquivo));

            // Next, the authorized NF-e, its procNFe file and the correction-letter event file are
            // moved from the key's Autorizados folder into Canceladas; any of these names that are
            // absent are skipped.
            MoverXml(chaveAcesso, tipoDocumento, chaveAcesso + "-NFe.xml");
            MoverXml(chaveAcesso, tipoDocumento, chaveAcesso + "-procNFe.xml");
            MoverXml(chaveAcesso, tipoDocumento, "110110_" + chaveAcesso + "-ret-env-cce.xml");
        }

        /// <summary>
        /// Written into the current month's Econf folder; no files are moved.
        /// </summary>
        public void GerarArquivoEconf<T>(string nomeArquivo, T objeto, TipoDocumento tipoDocumento)
        {
            HelperXml.GerarArquivo(objeto, Path.Combine(ObterPastaEconf(tipoDocumento), nomeArquivo));
        }

        /// <summary>
        /// Moves only the NF-e and procNFe files and writes no cancellation record.
        /// </summary>
        public void MoverXml(string chaveAcesso, TipoDocumento tipoDocumento)
        {
            MoverXml(chaveAcesso, tipoDocumento, chaveAcesso + "-NFe.xml");
            MoverXml(chaveAcesso, tipoDocumento, chaveAcesso + "-procNFe.xml");
        }

        /// <summary>
        /// Writes the record only; authorized files stay in Autorizados.
        /// </summary>
        public void GerarArquivoCancelado<T>(string nomeArquivo, T objeto, TipoDocumento tipoDocumento)
        {
            HelperXml.GerarArquivo(objeto, Path.Combine(ObterPastaCanceladas(tipoDocumento), nomeArquivo));
        }

        /// <summary>
        /// CT-e form of the cancellation: the same steps, using the -CTe.xml and -procCTe.xml
        /// names.
        /// </summary>
        public void GerarArquivoCTeCancelado<T>(string chaveAcesso, string nomeArquivo, T objeto, TipoDocumento tipoDocumento)
        {
            HelperXml.GerarArquivo(objeto, Path.Combine(ObterPastaCanceladas(tipoDocumento), nomeArquivo));

            MoverXml(chaveAcesso, tipoDocumento, chaveAcesso + "-CTe.xml");
            MoverXml(chaveAcesso, tipoDocumento, chaveAcesso + "-procCTe.xml");
            MoverXml(chaveAcesso, tipoDocumento, "110110_" + chaveAcesso + "-ret-env-cce.xml");
        }

        /// <summary>
        /// MDF-e form of the cancellation, using the -MDFe.xml and -procMDFe.xml names.
        /// </summary>
        public void GerarArquivoMDFeCancelado<T>(string chaveAcesso, string nomeArquivo, T objeto, TipoDocumento tipoDocumento)
        {
            HelperXml.GerarArquivo(objeto, Path.Combine(ObterPastaCanceladas(tipoDocumento), nomeArquivo));

            MoverXml(chaveAcesso, tipoDocumento, chaveAcesso + "-MDFe.xml");
            MoverXml(chaveAcesso, tipoDocumento, chaveAcesso + "-procMDFe.xml");
            MoverXml(chaveAcesso, tipoDocumento, "110110_" + chaveAcesso + "-ret-env-cce.xml");
        }

        /// <summary>
        /// SAT form: raw XML text is written and only the &lt;key&gt;-CFe.xml file is moved.
        /// </summary>
        public void GerarArquivoCancelado(string chaveAcesso, string nomeArquivo, string conteudo, TipoDocumento tipoDocumento)
        {
            HelperXml.CriarArquivoXml(conteudo, Path.Combine(ObterPastaCanceladas(tipoDocumento), nomeArquivo));

            MoverXml(chaveAcesso, tipoDocumento, chaveAcesso + "-CFe.xml");
        }

        /// <summary>
        /// The source folder comes from the key's own model and month, while the destination is
        /// Canceladas for the tipoDocumento argument in the current month. File.Move throws if a
        /// file with that name is already in the destination; the public overload checks for this
        /// first.
        /// </summary>
        private void MoverXml(string chaveAcesso, TipoDocumento tipoDocumento, string nomeArquivoXml)
        {
            DirectoryInfo diretorioAutorizado = new DirectoryInfo(ObterPastaAutorizados(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));

            // Matches the exact, case-sensitive name by scanning the whole folder listing.
            var arquivoXml = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(nomeArquivoXml));
            if (HelperObject.IsNotNull(arquivoXml))
                File.Move(arquivoXml.FullName, Path.Combine(ObterPastaCanceladas(tipoDocumento), arquivoXml.Name));
        }

        public void MoverXml(string pastaOrigem, string pastaDestino, string nomeArquivo)
        {
            // Moves a file between any two folders. pastaOrigem must exist, because GetFiles
            // throws otherwise. If the name is missing from the source or already present in the
            // destination, nothing happens, so a repeated call does nothing.
            DirectoryInfo diretorioAutorizado = new DirectoryInfo(pastaOrigem);

            var arquivoXml = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(nomeArquivo));
            if (HelperObject.IsNotNull(arquivoXml))
            {
                // An existing destination file wins: the source stays in place instead of being
                // overwritten or causing an exception.
                if (File.Exists(Path.Combine(pastaDestino, arquivoXml.Name)))
                    return;

                File.Move(arquivoXml.FullName, Path.Combine(pastaDestino, arquivoXml.Name));
            }
        }

        public void SalvarCopiaDoXmlNaPastaXmlNotasDeEntrada(NFeProc nfe)
        {
            // The copy is filed under the month of dhSaiEnt, or of dhEmi when dhSaiEnt equals
            // DateTime.MinValue.
            var data = (nfe.NFe.InfNFe.Ide.dhSaiEnt.Equals(DateTime.MinValue)) ? nfe.NFe.InfNFe.Ide.dhEmi : nfe.NFe.InfNFe.Ide.dhSaiEnt;

            // The file name is InfNFe.Id plus ".xml". The entry-folder searches below look for
            // "NFe" + key + ".xml", which matches when Id is "NFe" followed by the key, as the
            // NF-e layout defines.
            HelperXml.GerarArquivo(nfe, Path.Combine(ObterPastaXmlNotasDeEntrada(data.ToString("yyyyMM")), nfe.NFe.InfNFe.Id + ".xml"));
        }

        public void SalvarCopiaDoXmlNaPastaXmlConhecimentoTransporteEletronicoDeEntrada(ConhecimentoTransporteEletronico.Classes.CTeProc cte)
        {
            // CT-e copies always use the month of the emission date; the CTeOSProc overload below
            // does the same.
            HelperXml.GerarArquivo(cte, Path.Combine(ObterPastaXmlConhecimentoTransporteEletronicoDeEntrada(cte.CTe.InfCte.Ide.DataHoraEmissao.ToString("yyyyMM")), cte.CTe.InfCte.Id + ".xml"));
        }

        public void SalvarCopiaDoXmlNaPastaXmlConhecimentoTransporteEletronicoDeEntrada(ConhecimentoTransporteEletronico.Classes.CTeOSProc cte)
        {
            HelperXml.GerarArquivo(cte, Path.Combine(ObterPastaXmlConhecimentoTransporteEletronicoDeEntrada(cte.CTe.InfCte.Ide.DataHoraEmissao.ToString("yyyyMM")), cte.CTe.InfCte.Id + ".xml"));
        }

        public void GerarArquivoDenegado<T>(string nomeArquivo, T objeto, TipoDocumento tipoDocumento)
        {
            HelperXml.GerarArquivo(objeto, Path.Combine(ObterPastaDenegados(tipoDocumento), nomeArquivo));
        }

        public void GerarArquivoInutilizacao<T>(string nomeArquivo, T objeto, TipoDocumento tipoDocumento)
        {
            HelperXml.GerarArquivo(objeto, Path.Combine(ObterPastaInutilizados(tipoDocumento), nomeArquivo));
        }

        /// <summary>
        /// Searches only the current month's Inutilizados folder for &lt;id&gt;-ped-inu.xml and
        /// returns its full path, or an empty string when it is absent.
        /// </summary>
        public String ObterCaminhoArquivoInutilizacao(TipoDocumento tipoDocumento, String id)
        {
            DirectoryInfo diretorioInutilizado = new DirectoryInfo(ObterPastaInutilizados(tipoDocumento));

            var fileInfo = diretorioInutilizado.GetFiles().FirstOrDefault(f => f.Name.Equals(id + "-ped-inu.xml"));

            return fileInfo != null ? fileInfo.FullName : String.Empty;
        }

        public void GerarArquivoDownload<T>(string nomeArquivo, T objeto)
        {
            // Overwrites any same-named file already in this month's Download folder.
            HelperXml.GerarArquivo(objeto, Path.Combine(ObterPastaDownload(), nomeArquivo));
        }

        public String ObterProcNfe(String chaveAcesso)
        {
            // The ObterProc... and ObterXml... lookups share this pattern: derive type and month
            // from the key, open that folder (creating it if needed), match an exact file name,
            // and return the XML text through HelperXml.XmlToString, or an empty string when
            // nothing matches.
            DirectoryInfo diretorioAutorizado = new DirectoryInfo(ObterPastaAutorizados(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));

            var fileInfo = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(chaveAcesso + "-procNFe.xml"));

            if (fileInfo != null)
                return HelperXml.XmlToString(fileInfo.FullName);

            return String.Empty;
        }

        public String ObterProcNfeCancelada(String chaveAcesso)
        {
            // Reads the Canceladas folder of the key's own month, whereas the cancellation writers
            // above file into the month of the call.
            DirectoryInfo diretorioAutorizado = new DirectoryInfo(ObterPastaCanceladas(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));

            var fileInfo = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(chaveAcesso + "-procNFe.xml"));

            if (fileInfo != null)
                return HelperXml.XmlToString(fileInfo.FullName);

            return String.Empty;
        }

        public String ObterProcCte(String chaveAcesso)
        {
            // Same lookup using the <key>-procCTe.xml name.
            DirectoryInfo diretorioAutorizado = new DirectoryInfo(ObterPastaAutorizados(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));

            var fileInfo = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(chaveAcesso + "-procCTe.xml"));

            if (fileInfo != null)
                return HelperXml.XmlToString(fileInfo.FullName);

            return String.Empty;
        }

        public String ObterProcCteCancelado(String chaveAcesso)
        {
            DirectoryInfo diretorioAutorizado = new DirectoryInfo(ObterPastaCanceladas(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));

            var fileInfo = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(chaveAcesso + "-procCTe.xml"));

            if (fileInfo != null)
                return HelperXml.XmlToString(fileInfo.FullName);

            return String.Empty;
        }

        public String ObterProcMdfe(String chaveAcesso)
        {
            // Same lookup using the <key>-procMDFe.xml name.
            DirectoryInfo diretorioAutorizado = new DirectoryInfo(ObterPastaAutorizados(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));

            var fileInfo = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(chaveAcesso + "-procMDFe.xml"));

            if (fileInfo != null)
                return HelperXml.XmlToString(fileInfo.FullName);

            return String.Empty;
        }

        public String ObterProcMdfeCancelado(String chaveAcesso)
        {
            DirectoryInfo diretorioAutorizado = new DirectoryInfo(ObterPastaCanceladas(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));

            var fileInfo = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(chaveAcesso + "-procMDFe.xml"));

            if (fileInfo != null)
                return HelperXml.XmlToString(fileInfo.FullName);

            return String.Empty;
        }

        public String ObterXmlSat(String chaveAcesso, DateTime dataEmissao, bool convertido)
        {
            // SAT files are normally looked up in the key's month.
            string anoMes = ObterAnoMesPorChaveAcesso(chaveAcesso);
            // When convertido is true, the month of dataEmissao replaces the key's month.
            if (convertido)
            {
                anoMes = dataEmissao.ToString("yyyyMM");
            }
            
            DirectoryInfo diretorioAutorizado = new DirectoryInfo(ObterPastaAutorizados(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), anoMes));

            var fileInfo = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(chaveAcesso + "-CFe.xml"));

            if (fileInfo != null)
                return HelperXml.XmlToString(fileInfo.FullName);

            return String.Empty;
        }

        public String ObterSufixoXml(String chaveAcesso)
        {
            // Reads the same model digits as ObterTipoDocumentoPorChaveAcesso. Anything other than
            // NF-e, NFC-e, CT-e or MDF-e gets the SAT suffix -CFe.xml.
            string tipoDocumento = HelperString.CopiarTexto(chaveAcesso, 20, 2, true);

            switch (tipoDocumento)
            {
                case "55":
                case "65":
                    return "-procNFe.xml";
                case "57":
                case "67":
                    return "-procCTe.xml";
                case "58":
                    return "-procMDFe.xml";
            }

            return "-CFe.xml";
        }

        public String ObterCaminhoXmlPastaAutorizados(String chaveAcesso)
        {
            DirectoryInfo diretorioAutorizado = new DirectoryInfo(ObterPastaAutorizados(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));

            // Returns the full path rather than the content, or an empty string when no file
            // matches.
            var fileInfo = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(chaveAcesso + ObterSufixoXml(chaveAcesso)));

            return fileInfo != null ? fileInfo.FullName : String.Empty;
        }

        public String ObterXmlEventoCancelamento(String chaveAcesso)
        {
            DirectoryInfo diretorioCancelado = new DirectoryInfo(ObterPastaCanceladas(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));

            // Always matches the 110111_ event name, whatever the model; ObterXmlPastaCancelamento
            // chooses the name by model instead.
            var fileInfo = diretorioCancelado.GetFiles().FirstOrDefault(f => f.Name.Equals(String.Format("110111_{0}-ret-env-canc.xml", chaveAcesso)));

            if (fileInfo != null)
                return HelperXml.XmlToString(fileInfo.FullName);

            return String.Empty;
        }

        public String ObterXmlCartaCorrecao(String chaveAcesso)
        {
            DirectoryInfo diretorioAutorizado = new DirectoryInfo(ObterPastaAutorizados(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));

            var fileInfo = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(String.Format("110110_{0}-ret-env-cce.xml", chaveAcesso)));

            if (fileInfo != null)
                return HelperXml.XmlToString(fileInfo.FullName);

            return String.Empty;
        }

        public String ObterXmlPastaCancelamento(String chaveAcesso)
        {
            DirectoryInfo diretorioCancelado = new DirectoryInfo(ObterPastaCanceladas(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));

            var fileInfo = diretorioCancelado.GetFiles().FirstOrDefault(f => f.Name.Equals(ObterNomeXmlCancelamento(chaveAcesso)));

            if (fileInfo != null)
                return HelperXml.XmlToString(fileInfo.FullName);

            return String.Empty;
        }

        public String ObterXmlAutorizacaoPastaCancelamento(String chaveAcesso)
        {
            DirectoryInfo diretorioCancelado = new DirectoryInfo(ObterPastaCanceladas(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));

            // Finds the authorized file after a cancellation move has placed it in Canceladas.
            var fileInfo = diretorioCancelado.GetFiles().FirstOrDefault(f => f.Name.Equals(chaveAcesso + ObterSufixoXml(chaveAcesso)));

            if (fileInfo != null)
                return HelperXml.XmlToString(fileInfo.FullName);

            return String.Empty;
        }

        public String ObterNomeXmlCancelamento(String chaveAcesso)
        {
            // Models 55, 65, 57, 58 and 67 use the 110111_<key>-ret-env-canc.xml event name; every
            // other model gets the SAT form <key>-canc-CFe.xml.
            string tipoDocumento = HelperString.CopiarTexto(chaveAcesso, 20, 2, true);

            switch (tipoDocumento)
            {
                case "55":
                case "65":
                case "57":
                case "58":
                case "67":
                    return String.Format("110111_{0}-ret-env-canc.xml", chaveAcesso);
            }

            return String.Format("{0}-canc-CFe.xml", chaveAcesso);
        }

        public String ObterXmlPastaAutorizado(String chaveAcesso)
        {
            DirectoryInfo diretorioAutorizado = new DirectoryInfo(ObterPastaAutorizados(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));

            // Matches the type-specific name from ObterNomeArquivo, for example <key>-procNFe.xml
            // for model 55.
            var fileInfo = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(ObterNomeArquivo(chaveAcesso)));

            if (fileInfo != null)
                return HelperXml.XmlToString(fileInfo.FullName);

            return String.Empty;
        }

        public void RemoverXmlPastaAutorizado(String chaveAcesso)
        {
            DirectoryInfo diretorioAutorizado = new DirectoryInfo(ObterPastaAutorizados(ObterTipoDocumentoPorChaveAcesso(chaveAcesso), ObterAnoMesPorChaveAcesso(chaveAcesso)));
            // Deletes the type-specific authorized file first.
            var fileInfo = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(ObterNomeArquivo(chaveAcesso)));

            if (fileInfo != null && fileInfo.Exists)
                fileInfo.Delete();

            // The folder is listed again so that this search reflects the earlier delete; it then
            // removes the <key>-NFe.xml file as well.
            fileInfo = diretorioAutorizado.GetFiles().FirstOrDefault(f => f.Name.Equals(chaveAcesso + "-NFe.xml"));
            if (fileInfo != null && fileInfo.Exists)
                fileInfo.Delete();
        }

        public String ObterNomeArquivo(String chaveAcesso)
        {
            // For example, a key with model 57 gives <key>-procCTe.xml, and an unknown model gives
            // <key>-CFe.xml.
            return chaveAcesso + ObterSufixoXml(chaveAcesso);
        }

        public void ProcurarEMoverXml(String chaveAcesso, DateTime dataEntradaMovimentacao)
        {
            // Searches the whole XmlNotasDeEntrada tree, including every month subfolder, because
            // the copy was filed by emission or departure date, which can differ from the entry
            // date used here.
            string pasta = Path.Combine(PastaEmitente, "XmlNotasDeEntrada");
            if (!Directory.Exists(pasta))
                Directory.CreateDirectory(pasta);

            // A pattern without wildcards matches that exact name. When several months hold it,
            // the first returned entry is used, and the order of the listing is not defined.
            string[] fileName = Directory.GetFiles(pasta, "NFe" + chaveAcesso + ".xml", SearchOption.AllDirectories);

            String arquivoProcurado = fileName.FirstOrDefault();

            // If no copy exists anywhere, there is nothing to move.
            if (HelperObject.IsNull(arquivoProcurado))
                return;

            // pastaDestino holds the folder where the file was found and is passed to MoverXml as
            // the source.
            String pastaDestino = Path.GetDirectoryName(arquivoProcurado);
            // The target is the entry-date month folder, which is created. If the file is already
            // in that folder, MoverXml finds it in the destination and leaves it in place.
            MoverXml(pastaDestino, ObterPastaXmlNotasDeEntradaAnoMes(dataEntradaMovimentacao.ToString("yyyyMM")), "NFe" + chaveAcesso + ".xml");
        }

        public string ObterXmlPastaXmlNotasDeEntrada(String chaveAcesso, DateTime dataEntradaMovimentacao)
        {
            // Looks only in the entry-date month folder and its subfolders, so the file must
            // already be there, for example after ProcurarEMoverXml. The call above already
            // creates the folder, so a first read returns an empty string rather than failing.
            string pasta = ObterPastaXmlNotasDeEntradaAnoMes(dataEntradaMovimentacao.ToString("yyyyMM"));
            if (!Directory.Exists(pasta))
                Directory.CreateDirectory(pasta);

            string[] fileName = Directory.GetFiles(pasta, "NFe" + chaveAcesso + ".xml", SearchOption.AllDirectories);

            String arquivoProcurado = fileName.FirstOrDefault();

            if (arquivoProcurado != null)
                return HelperXml.XmlToString(arquivoProcurado);

            return String.Empty;
        }
    }
}
