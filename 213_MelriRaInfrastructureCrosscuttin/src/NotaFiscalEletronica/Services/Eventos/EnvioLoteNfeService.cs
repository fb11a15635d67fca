/*
 * Sends a batch of electronic invoices: it fixes and signs each invoice, saves copies to the
 * processing folder, and sends the batch either as plain XML or as a gzip, Base64 string. The
 * invoices are checked with Validar when the service is built. A reply of 103 saves the invoices
 * again, and any other status writes an error file named by the batch Id without throwing.
 */
using System.Xml;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.EnvioLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos
{
    public class EnvioLoteNfeService : EventoBaseService<EnviNFe, RetEnviNFe>
    {
        /// <summary>
        /// C# runs the base constructor first, so the certificate and connection checks happen
        /// before enviNFe.Validar.
        /// </summary>
        public EnvioLoteNfeService(ConfiguracaoNfe configuracao, EnviNFe enviNFe, ServicoNFe servicoEnviarLoteNFe) : base(configuracao, enviNFe, servicoEnviarLoteNFe)
        {
            enviNFe.Validar();
        }

        public override void EnviarXml()
        {
            AssinarNotasFiscaisEletronicas();
            base.EnviarXml();
        }

        /// <summary>
        /// The invoices are saved as being processed before the request goes out. For the zip
        /// service, only the InnerXml is compressed and sent, and the base send method is skipped.
        /// </summary>
        protected override XmlNode ExecutarEnvioXmlWebservice(XmlDocument arquivoXmlEnvio)
        {
            SalvarNotasFiscaisEletronicasNaPastaEmProcessamento();

            return ServicoNFe == ServicoNFe.EnviarLoteNFeZip
                ? Webservice.Executar(arquivoXmlEnvio.InnerXml.CodificarStringParaBase64CompactoGzip())
                : base.ExecutarEnvioXmlWebservice(arquivoXmlEnvio);
        }

        /// <summary>
        /// The corrections run before signing, because the signature must cover the final content.
        /// When infNFeSupl is present, it gets the same signature and certificate.
        /// </summary>
        private void AssinarNotasFiscaisEletronicas()
        {
            foreach (var item in Envio.NotasFiscais)
            {
                item.CorrigirCodigosBarraInvalidos();
                item.CorrigircBenefInvalidos();
                item.CorrigirNcmInvalido();
                item.CorrigirCestInvalido();

                var signature = AssinaturaDigital.Assinar(item, item.InfNFe.stringId, Configuracao.CertificadoDigital);

                item.Signature = signature;

                item.infNFeSupl?.AdicionarSignature(signature);
                item.infNFeSupl?.AdicionarCertificadoDigital(Configuracao.CertificadoDigital);
            }
        }

        protected override void ProcessarRetorno(string arquivoXml)
        {
            Retorno = HelperXml.StringXmlToObject<RetEnviNFe>(arquivoXml);

            // Only 103 counts as accepted here. No exception is thrown for other statuses.
            if (Retorno.cStat == 103)
            {
                SalvarNotasFiscaisEletronicasNaPastaEmProcessamento();
            }
            else
            {
                GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(Envio.IdLote.ToString()),
                    string.Format("{0} - ", Retorno.cStat) + string.Format("{0}.", Retorno.xMotivo));
            }
        }

        private void SalvarNotasFiscaisEletronicasNaPastaEmProcessamento()
        {
            foreach (var item in Envio.NotasFiscais)
            {
                GeradorArquivos.GerarArquivoProcessamento(item.ObterNomeDoArquivo(item.InfNFe.stringId), item);
            }
        }
    }
}
