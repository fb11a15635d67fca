/*
 * Maps each CTe service value to the method name that the web-service call uses.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Enums;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Services.Eventos.Enderecadores
{
    public class EnderecadorNomeMetodoCTe
    {
        private readonly ServicoCTe _servicoCTe;

        public EnderecadorNomeMetodoCTe(ServicoCTe servicoNfe)
        {
            _servicoCTe = servicoNfe;
        }

        public string DefinirNomeMetodo()
        {
            switch (_servicoCTe)
            {
                // Each supported service has its own fixed name, except for the event services
                // below.
                case ServicoCTe.CteRecepcao: return "cteRecepcao";
                case ServicoCTe.CteRecepcaoOS: return "cteRecepcaoOS";
                case ServicoCTe.CteRetRecepcao: return "cteRetRecepcao";
                case ServicoCTe.CteConsultaProtocolo: return "cteConsultaCT";
                case ServicoCTe.CteStatusServico: return "cteStatusServicoCT";
                // Cancellation, correction letter and disagreement are all events, so all three go
                // to the single cteRecepcaoEvento method.
                case ServicoCTe.RecepcaoEventoCancelamento:
                case ServicoCTe.RecepcaoEventoCartaCorrecao:
                case ServicoCTe.RecepcaoEventoDesacordo:
                    return "cteRecepcaoEvento";
                case ServicoCTe.CteDistribuicaoDFe: return "cteDistDFeInteresse";
                // A service with no mapping throws here and does not return a fallback name.
                default: throw new Exception("Nome do método não definido.");
            }
        }
    }
}
