/*
 * Resolves the endpoint URL for an MDF-e service. The endpoint table is read from an XML file
 * named after the configured document type, in the Mdfe\Webservices folder beside the executable.
 * One UF entry is chosen, either a fixed contingency entry or the emitter's own state. The
 * configured environment then picks that entry's production or homologation address set.
 * ObterWebservice maps the requested service to one address in that set and throws for services or
 * addresses that are not defined.
 */
using System;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Webservices;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Webservices
{
    public class WebserviceEnderecadorMDFe
    {
        private readonly Configuracao _configuracao;
        protected static string PastaExecutavel { get { return Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName); } }
        protected static string PastaWebservices { get { return string.Format("{0}\\Mdfe\\Webservices\\", PastaExecutavel); } }

        public WebserviceEnderecadorMDFe(Configuracao configuracao)
        {
            _configuracao = configuracao;
        }

        public string ObterWebservice(ServicoMDFe servicoMDFe)
        {
            // The endpoint file is read and deserialized again on every call; nothing is cached.
            var metodoMDFe = ObterWebservicesAmbiente(_configuracao.TipoDocumento);
            var endereco = string.Empty;

            switch (servicoMDFe)
            {
                case ServicoMDFe.MdfeRecepcao:
                    endereco = metodoMDFe.Recepcao;
                    break;
                case ServicoMDFe.MdfeRecepcaoSinc:
                    endereco = metodoMDFe.RecepcaoSinc;
                    break;
                case ServicoMDFe.MdfeRetRecepcao:
                    endereco = metodoMDFe.RetRecepcao;
                    break;
                case ServicoMDFe.MdfeConsultaNaoEncerrados:
                    endereco = metodoMDFe.ConsultaNaoEncerrados;
                    break;
                case ServicoMDFe.MdfeConsultaProtocolo:
                    endereco = metodoMDFe.ConsultaProtocolo;
                    break;
                case ServicoMDFe.MdfeStatusServico:
                    endereco = metodoMDFe.StatusServico;
                    break;
                // All four event kinds share the same event reception address.
                case ServicoMDFe.RecepcaoEventoCancelamento:
                case ServicoMDFe.RecepcaoEventoEncerramento:
                case ServicoMDFe.RecepcaoEventoInclusaoCondutor:
                case ServicoMDFe.RecepcaoEventoInclusaoPagamento:
                    endereco = metodoMDFe.RecepcaoEvento;
                    break;
                default:
                    throw new Exception("Serviço não definido!");
            }

            // An address that is present in the file but empty or blank is rejected in the same
            // way as a missing one.
            if (string.IsNullOrWhiteSpace(endereco))
                throw new Exception("Webservice não definido!");

            return endereco;
        }

        private AmbienteMDFe ObterWebservicesAmbiente(TipoDocumento tipoDocumento)
        {
            // The file name is the enum name of tipoDocumento, so each document type reads its own
            // endpoint file.
            var servico = (ServicoWebMDFe)HelperXml.Ler(string.Format("{0}\\{1}.xml", PastaWebservices, tipoDocumento), typeof(ServicoWebMDFe));
            UFMDFe uf;

            // Contingency emission ignores the emitter's state and uses the fixed entries 902 or
            // 904; any other emission type looks up CodigoUfEmitente.
            switch (_configuracao.TipoEmissao)
            {
                case TipoEmissao.ContingenciaSvcrs:
                    uf = servico.UFs.FirstOrDefault(x => x.CodigoIBGE == 902);
                    break;
                case TipoEmissao.ContingenciaSvcsp:
                    uf = servico.UFs.FirstOrDefault(x => x.CodigoIBGE == 904);
                    break;
                default:
                    // If no entry has the code, FirstOrDefault yields null, and reading its
                    // address set below throws NullReferenceException.
                    uf = servico.UFs.FirstOrDefault(x => x.CodigoIBGE == _configuracao.CodigoUfEmitente);
                    break;
            }

            // Any environment other than Producao gets the Homologacao set.
            if (_configuracao.TipoAmbiente == TipoAmbiente.Producao) return uf.Producao; return uf.Homologacao;
        }
    }
}
