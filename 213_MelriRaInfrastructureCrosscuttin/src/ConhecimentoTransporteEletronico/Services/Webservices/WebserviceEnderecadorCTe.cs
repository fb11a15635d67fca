/*
 * Resolves the webservice address for a CT-e service from an XML file stored beside the running
 * executable. ObterWebservice asks ObterWebservicesAmbiente for the address set matching the
 * configured document type, emission type and environment, then picks the field for the requested
 * service. The XML file is read again on every call, and nothing is cached between calls.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Webservices;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Services.Webservices
{
    public class WebserviceEnderecadorCTe
    {
        private readonly Configuracao _configuracao;

        public WebserviceEnderecadorCTe(Configuracao configuracao)
        {
            _configuracao = configuracao;
        }

        /// <summary>
        /// Maps the requested service to one field of the selected address set. It throws when the
        /// service has no case or when the chosen field is null, empty or whitespace, so a caller
        /// never receives a blank address.
        /// </summary>
        public string ObterWebservice(ServicoCTe servicoNFe)
        {
            var ambiente = ObterWebservicesAmbiente(_configuracao.TipoDocumento);
            string configuracao;

            switch (servicoNFe)
            {
                case ServicoCTe.CteRecepcao:
                    configuracao = ambiente.Recepcao;
                    break;
                case ServicoCTe.CteRecepcaoOS:
                    configuracao = ambiente.RecepcaoOS;
                    break;
                case ServicoCTe.CteRetRecepcao:
                    configuracao = ambiente.RetRecepcao;
                    break;
				case ServicoCTe.CteConsultaProtocolo:
                    configuracao = ambiente.ConsultaProtocolo;
                    break;
				case ServicoCTe.CteStatusServico:
                    configuracao = ambiente.StatusServico;
                    break;
                // The cancellation, correction letter and disagreement events share a single
                // event-reception address.
                case ServicoCTe.RecepcaoEventoCancelamento:
                case ServicoCTe.RecepcaoEventoCartaCorrecao:
                case ServicoCTe.RecepcaoEventoDesacordo:
                    configuracao = ambiente.RecepcaoEvento;
                    break;
                case ServicoCTe.UrlQRCode:
                    configuracao = ambiente.UrlQRCode;
                    break;
                case ServicoCTe.CteDistribuicaoDFe:
                    configuracao = ambiente.CteDistribuicaoDFe;
                    break;
                default:
                    throw new Exception("Serviço não definido!");
            }

            if (string.IsNullOrWhiteSpace(configuracao))
            {
                throw new Exception("Webservice não definido!");
            }

            return configuracao;
        }

        protected static string PastaExecutavel
        {
            get
            {
                // Uses the main module's path, so the folder is where the host executable lives,
                // not the current working directory.
                return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            }
        }

        protected static string PastaWebservices
        {
            get { return String.Format("{0}\\Cte\\Webservices\\", PastaExecutavel); }
        }

        private AmbienteCTe ObterWebservicesAmbiente(TipoDocumento tipoDocumento)
        {
            // The file name comes from the document type's enum name, for example the Webservices
            // folder plus the member name plus ".xml".
            var servicoWeb = (ServicoWebCTe)HelperXml.Ler(string.Format("{0}\\{1}.xml", PastaWebservices, tipoDocumento), typeof(ServicoWebCTe));
            UFCTe uf;

            // The two contingency emission types select the entry with code 902 or 904, whatever
            // the emitter's state. Every other emission type selects the entry whose CodigoIBGE
            // equals CodigoUfEmitente.
            switch (_configuracao.TipoEmissao)
            {
                case TipoEmissao.ContingenciaSvcrs:
                    uf = servicoWeb.UFs.FirstOrDefault(x => x.CodigoIBGE == 902);
                     break;
                case TipoEmissao.ContingenciaSvcsp:
                    uf = servicoWeb.UFs.FirstOrDefault(x => x.CodigoIBGE == 904);
                     break;
                default:
                    uf = servicoWeb.UFs.FirstOrDefault(x => x.CodigoIBGE == _configuracao.CodigoUfEmitente);
                     break;
            }

            // Any TipoAmbiente other than Producao falls through to the Homologacao address set.
            return _configuracao.TipoAmbiente == TipoAmbiente.Producao ? uf.Producao : uf.Homologacao;
        }
    }
}
