/*
 * Maps the ServicoMDFe value fixed at construction to the web service operation name.
 * EventoBaseServiceMDFe.EnviarXml passes that name to WebserviceMDFe.SetarMetodo right after
 * creating the service.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Eventos.Enderecadores
{
    using System;
    using Enums;

    public class EnderecadorNomeMetodoMDFe
    {
        private readonly ServicoMDFe _servicoMDFe;

        public EnderecadorNomeMetodoMDFe(ServicoMDFe servicoMDFe)
        {
            _servicoMDFe = servicoMDFe;
        }

        public string DefinirNomeMetodo()
        {
            switch (_servicoMDFe)
            {
                // The names do not follow the enum names one to one. MdfeRecepcao yields
                // "mdfeRecepcaoLote", while MdfeRecepcaoSinc yields "mdfeRecepcao".
                case ServicoMDFe.MdfeRecepcao:
                    return "mdfeRecepcaoLote";
                case ServicoMDFe.MdfeRecepcaoSinc:
                    return "mdfeRecepcao";
                case ServicoMDFe.MdfeRetRecepcao:
                    return "mdfeRetRecepcao";
                case ServicoMDFe.MdfeConsultaNaoEncerrados:
                    return "mdfeConsNaoEnc";
                case ServicoMDFe.MdfeConsultaProtocolo:
                    return "mdfeConsultaMDF";
                case ServicoMDFe.MdfeStatusServico:
                    return "mdfeStatusServicoMDF";
                case ServicoMDFe.RecepcaoEventoCancelamento:
                // All four event services share one operation. The sent XML tells them apart
                // through its tpEvento.
                case ServicoMDFe.RecepcaoEventoEncerramento:
                case ServicoMDFe.RecepcaoEventoInclusaoCondutor:
                case ServicoMDFe.RecepcaoEventoInclusaoPagamento:
                    return "mdfeRecepcaoEvento";
                // Any other value throws, so a new ServicoMDFe member needs a case here and in
                // EnderecadorNomeServicoMDFe before it can be sent.
                default:
                    throw new Exception("Nome do método não definido.");
            }
        }
    }
}
