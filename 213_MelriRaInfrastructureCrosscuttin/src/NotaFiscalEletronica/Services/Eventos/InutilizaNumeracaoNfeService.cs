/*
 * Voids a range of invoice numbers: it signs the request, sends it through the base service and
 * stores the result. Status 102 inside InfInut writes both the request and a ProcInutNFe that
 * joins the request with the reply. Any other status writes an error file and throws nothing.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Inutilizacao;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos
{
    public class InutilizaNumeracaoNfeService : EventoBaseService<InutNFe, RetInutNFe>
    {
        /// <summary>
        /// The constructor is private, so instances are made through Criar.
        /// </summary>
        private InutilizaNumeracaoNfeService(ConfiguracaoNfe configuracao, InutNFe inutNfe) : base(configuracao, inutNfe, ServicoNFe.InutilizarNumerosNFe)
        {
        }

        public static InutilizaNumeracaoNfeService Criar(ConfiguracaoNfe configuracao, InutNFe inutNfe)
        {
            return new InutilizaNumeracaoNfeService(configuracao, inutNfe);
        }

        /// <summary>
        /// Signing before base.EnviarXml puts the signature into the validated, serialized XML.
        /// </summary>
        public override void EnviarXml()
        {
            AssinaturaEvento();
            base.EnviarXml();
        }

        private void AssinaturaEvento()
        {
            var signature = AssinaturaDigital.Assinar(Envio, Envio.InfInut.Id, Configuracao.CertificadoDigital);

            Envio.Signature = signature;
        }

        /// <summary>
        /// procInutNfe is created up front because the error branch uses it only to build the error
        /// file name.
        /// </summary>
        protected override void ProcessarRetorno(string arquivoXml)
        {
            var procInutNfe = new ProcInutNFe();
            Retorno = HelperXml.StringXmlToObject<RetInutNFe>(arquivoXml);

            if (Retorno.InfInut.cStat == 102)
            {
                procInutNfe.InutNFe = Envio;
                procInutNfe.RetInutNFe = Retorno;

                var nomeArquivoInutNfe = Envio.ObterNomeDoArquivo(Envio.InfInut.Id);
                // The proc file is named from the reply's stringId, while the request file uses
                // the request's Id.
                var nomeArquivoProcInutNfe = procInutNfe.ObterNomeDoArquivo(Retorno.InfInut.stringId);

                GeradorArquivos.GerarArquivoInutilizacao(nomeArquivoInutNfe, Envio, Configuracao.TipoDocumento);
                GeradorArquivos.GerarArquivoInutilizacao(nomeArquivoProcInutNfe, procInutNfe, Configuracao.TipoDocumento);
            }
            else
            {
                GeradorArquivos.GerarArquivoDeErros(procInutNfe.ObterNomeDoArquivoDeErro(Envio.InfInut.Id),
                    string.Format("{0} - ", Retorno.InfInut.cStat.ToString(System.Globalization.CultureInfo.InvariantCulture)) + string.Format("{0}.", Retorno.InfInut.xMotivo));
            }
        }
    }
}
