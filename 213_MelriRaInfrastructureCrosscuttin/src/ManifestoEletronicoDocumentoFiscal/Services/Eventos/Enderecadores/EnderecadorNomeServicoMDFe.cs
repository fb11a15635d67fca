/*
 * Maps the ServicoMDFe value fixed at construction to the service name.
 * EventoBaseServiceMDFe.EnviarXml hands that name to WebserviceMDFe.CriarServico before setting
 * the operation from EnderecadorNomeMetodoMDFe.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Eventos.Enderecadores
{
    using System;
    using Enums;

    public class EnderecadorNomeServicoMDFe
    {
        private readonly ServicoMDFe _servicoMDFe;

        public EnderecadorNomeServicoMDFe(ServicoMDFe servicoMDFe)
        {
            _servicoMDFe = servicoMDFe;
        }

        public string DefinirNomeServico()
        {
            switch (_servicoMDFe)
            {
                case ServicoMDFe.MdfeRecepcao:
                    return "MDFeRecepcao";
                case ServicoMDFe.MdfeRecepcaoSinc:
                    return "MDFeRecepcaoSinc";
                case ServicoMDFe.MdfeRetRecepcao:
                    return "MDFeRetRecepcao";
                case ServicoMDFe.MdfeConsultaNaoEncerrados:
                    return "MDFeConsNaoEnc";
                case ServicoMDFe.MdfeConsultaProtocolo:
                    // The protocol query uses "MDFeConsulta" here, paired with the
                    // "mdfeConsultaMDF" operation in the method mapper.
                    return "MDFeConsulta";
                case ServicoMDFe.MdfeStatusServico:
                    return "MDFeStatusServico";
                case ServicoMDFe.RecepcaoEventoCancelamento:
                // All four event kinds resolve to one service name, matching the single
                // "mdfeRecepcaoEvento" operation.
                case ServicoMDFe.RecepcaoEventoEncerramento:
                case ServicoMDFe.RecepcaoEventoInclusaoCondutor:
                case ServicoMDFe.RecepcaoEventoInclusaoPagamento:
                    return "MDFeRecepcaoEvento";
                // An unmapped value throws before any web service is created, so nothing is sent.
                default:
                    throw new Exception("Nome do serviço não definido.");
            }
        }
    }
}
