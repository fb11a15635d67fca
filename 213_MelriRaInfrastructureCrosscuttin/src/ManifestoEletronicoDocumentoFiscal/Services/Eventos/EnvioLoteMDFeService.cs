/*
 * Sends a complete MDF-e through the synchronous reception service. The document is signed, then
 * validated first as InfMDFe and then as a whole. The base class sends it, and this class
 * overrides the transport so the XML text travels gzip-compressed and Base64-encoded. The returned
 * cStat decides the outcome: 100 writes the MDFeProc and the signed MDF-e as authorized, 103 parks
 * the MDF-e in the processing folder, 110 and 205 write it as denied, and anything else writes an
 * error file.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Eventos
{
    using System.Xml;
    using Classes;
    using Util;
    using Util.Configuracoes;
    using Classes.ManifestoDocumentoFiscal;
    using Validacoes;
    using Enums;
    using Helper;

    public class EnvioLoteMDFeService : EventoBaseServiceMDFe<MDFe, RetMDFe>
    {
        public EnvioLoteMDFeService(Configuracao configuracao, MDFe mdfe)
            : base(configuracao, mdfe, ServicoMDFe.MdfeRecepcaoSinc)
        {

        }

        public override void EnviarXml()
        {
            // The signature is attached before validation so the validated and sent XML carries
            // the Signature element.
            AssinarManifestoDocumentoFiscalEletronico();
            ValidarMDFe();
            base.EnviarXml();
        }

        #region Assinatura

        public void AssinarManifestoDocumentoFiscalEletronico()
        {
            var assinatura = AssinaturaDigital.Assinar(Envio, Envio.InfMDFe.stringId, Configuracao.CertificadoDigital);
            Envio.Signature = assinatura;
        }

        #endregion




        #region Validação

        public void ValidarMDFe()
        {
            // Validates the inner block first, then the full signed document.
            new ValidadorMDFe<InfMDFe>(Envio.InfMDFe).ValidarXml();
            new ValidadorMDFe<MDFe>(Envio).ValidarXml();
        }

        #endregion

        #region Retornar

        protected override void ProcessarRetorno()
        {
            // The file name uses the key extracted from the Id attribute. It is shared by the
            // authorized and denied branches.
            var nomeArquivo = Envio.ObterNomeDoArquivo(Envio.InfMDFe.stringId.ExtrairChaveDfe());
            switch (Retorno.cStat)
            {
                case 100:
                    // Pairs the sent MDF-e with the returned protocol so the proc file carries
                    // both.
                    var manifestoDocumentoFiscalEletronico = MDFeProc.Criar().ComMDFe(Envio).ComprotMDFe(Retorno.ProtMDFe);
                    var nomeArquivoMDfeProc = manifestoDocumentoFiscalEletronico.ObterNomeDoArquivo(Envio.InfMDFe.stringId.ExtrairChaveDfe());
                    GeradorArquivos.GerarArquivoAutorizado(nomeArquivoMDfeProc, manifestoDocumentoFiscalEletronico, Configuracao.TipoDocumento, Envio.InfMDFe.stringId.ExtrairChaveDfe());
                    // The plain signed MDF-e is also saved, under its own name, beside the proc
                    // file.
                    GeradorArquivos.GerarArquivoAutorizado(nomeArquivo, Envio, Configuracao.TipoDocumento, Envio.InfMDFe.stringId.ExtrairChaveDfe());
                    break;

                case 103:
                    // For 103 no protocol is written. The MDF-e is stored under a name built from
                    // the full Id so a later query can pick it up.
                    SalvarManifestoDocumentoFiscalEletronicoNaPastaEmProcessamento();
                    break;

                case 110:
                case 205:
                    GeradorArquivos.GerarArquivoDenegado(nomeArquivo, Envio, Configuracao.TipoDocumento);
                    break;

                default:
                    // The error file name is built from only the digits of the Id, and its content
                    // is "cStat - xMotivo.".
                    GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(Envio.InfMDFe.stringId.ApenasNumeros()), $"{Retorno.cStat} - " + $"{Retorno.xMotivo}.");
                    break;
            }
        }

        #endregion

        protected override XmlNode ExecutarEnvioXmlWebservice(XmlDocument arquivoXmlEnvio)
        {
            // Sends the document's InnerXml as a gzip-plus-Base64 string instead of the
            // XmlDocument the base class would send.
            return Webservice.Executar(arquivoXmlEnvio.InnerXml.CodificarStringParaBase64CompactoGzip());
        }

        private void SalvarManifestoDocumentoFiscalEletronicoNaPastaEmProcessamento()
        {
            GeradorArquivos.GerarArquivoProcessamento(Envio.ObterNomeDoArquivo(Envio.InfMDFe.stringId), Envio);
        }
    }
}
