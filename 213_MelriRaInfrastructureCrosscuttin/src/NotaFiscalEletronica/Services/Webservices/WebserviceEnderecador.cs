/*
 * Finds the address of an NF-e web service in an XML address file kept under the executable's
 * folder. ObterWebservicesAmbiente loads the file for the configured document type and picks a
 * state or contingency entry. It also picks the production or homologation environment.
 * ObterWebservice then maps the requested service to one of that environment's address properties.
 * The two QR code methods read NFC-e addresses the same way, always by the emitter's state. Each
 * call reads and deserializes the file again.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Webservices;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using TipoEmissao = MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoEmissao;
using TipoAmbiente = MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoAmbiente;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Webservices
{
    public class WebserviceEnderecador
    {
        private readonly ConfiguracaoNfe _configuracao;

        public WebserviceEnderecador(ConfiguracaoNfe configuracao)
        {
            _configuracao = configuracao;
        }

        public string ObterWebservice(ServicoNFe servicoNFe)
        {
            var ambiente = ObterWebservicesAmbiente(_configuracao.TipoDocumento);
            string endereco;
            switch (servicoNFe)
            {
                // Both batch send services share the authorization address. The event services
                // further down share RecepcaoEvento.
                case ServicoNFe.EnviarLoteNFe:
                case ServicoNFe.EnviarLoteNFeZip:
                    endereco = ambiente.Autorizacao;
                    break;
                case ServicoNFe.InutilizarNumerosNFe:
                    endereco = ambiente.Inutilizacao;
                    break;
                case ServicoNFe.ConsultaSituacaoNFe:
                    endereco = ambiente.Consulta;
                    break;
                case ServicoNFe.ConsultaStatusServicoNFe:
                    endereco = ambiente.StatusServico;
                    break;
                case ServicoNFe.ConsultaSituacaoLoteNFe:
                    endereco = ambiente.RetAutorizacao;
                    break;
                case ServicoNFe.DistribuicaoInformacoesDFe:
                    endereco = ambiente.DistribuicaoDFe;
                    break;
                case ServicoNFe.EventoManifestacaoDestinatario:
                    endereco = ambiente.ManifestacaoDestinatario;
                    break;
                case ServicoNFe.EventoCCe:
                case ServicoNFe.EventoCancelamento:
                case ServicoNFe.EventoCancelamentoSubstituicao:
                case ServicoNFe.Econf:
                case ServicoNFe.EconfCancelamento:
                    endereco = ambiente.RecepcaoEvento;
                    break;
                // Services not listed here throw NotImplementedException. A listed service whose
                // address is blank in the file throws instead of returning.
                default:
                    throw new System.NotImplementedException();
            }

            if (string.IsNullOrWhiteSpace(endereco))
            {
                throw new System.Exception("Webservice não definido!");
            }

            return endereco;
        }

        private Ambiente ObterWebservicesAmbiente(TipoDocumento tipoDocumento)
        {
            // The file name is the name of the TipoDocumento value followed by ".xml".
            var servicoWeb = (ServicoWeb)Helper.HelperXml.Ler($@"{PastaWebservices}\{tipoDocumento}.xml", typeof(ServicoWeb));
            UF uf;

            MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoEmissao tipoEmissao = _configuracao.TipoEmissao;
            // Contingency emission ignores the emitter's state. ContingenciaSvcan selects the
            // entry with code 904 and ContingenciaSvcrs the entry with 902, the same values as
            // Ufs.SVCAN and Ufs.SVCRS.
            if (tipoEmissao == MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoEmissao.ContingenciaSvcan)
            {
                uf = servicoWeb.UFs.FirstOrDefault(x => x.CodigoIBGE == 904);
            }
            else if (tipoEmissao == MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoEmissao.ContingenciaSvcrs)
            {
                uf = servicoWeb.UFs.FirstOrDefault(x => x.CodigoIBGE == 902);
            }
            else
            {
                uf = servicoWeb.UFs.FirstOrDefault(x => x.CodigoIBGE == _configuracao.CodigoUfEmitente);
            }

            // If no entry has the code, uf is null and reading Producao or Homologacao throws
            // NullReferenceException.
            return _configuracao.TipoAmbiente == TipoAmbiente.Producao ? uf.Producao : uf.Homologacao;
        }

		public string ObterUrlConsultaQRCode()
		{
			// Unlike ObterWebservice, these lookups always use NFCe.xml and the emitter's state,
			// whatever the TipoEmissao.
			var servicoWeb = (ServicoWeb)Helper.HelperXml.Ler($@"{PastaWebservices}\NFCe.xml", typeof(ServicoWeb));
			var uf = servicoWeb.UFs.FirstOrDefault(x => x.CodigoIBGE == _configuracao.CodigoUfEmitente);

			return _configuracao.TipoAmbiente == TipoAmbiente.Producao ? uf.Producao.UrlQRCode : uf.Homologacao.UrlQRCode;
		}

		public string ObterUrlConsultaChaveAcesso()
		{
			var servicoWeb = (ServicoWeb)Helper.HelperXml.Ler($@"{PastaWebservices}\NFCe.xml", typeof(ServicoWeb));
			var uf = servicoWeb.UFs.FirstOrDefault(x => x.CodigoIBGE == _configuracao.CodigoUfEmitente);

			return _configuracao.TipoAmbiente == TipoAmbiente.Producao ? uf.Producao.UrlConsultaChaveAcesso : uf.Homologacao.UrlConsultaChaveAcesso;
		}

		/// <summary>
		/// This is the folder of the process's main executable, which need not be the folder
		/// holding this assembly.
		/// </summary>
		protected static string PastaExecutavel => Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);

		/// <summary>
		/// The path is built with backslashes, so it assumes Windows separators.
		/// </summary>
		protected static string PastaWebservices => $@"{PastaExecutavel}\Nfe\Webservices";
	}
}
