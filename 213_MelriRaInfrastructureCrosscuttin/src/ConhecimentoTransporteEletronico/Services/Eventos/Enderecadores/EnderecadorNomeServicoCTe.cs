/*
 * Maps each CTe service value to a web-service name. For the reception, OS reception and event
 * services, the name depends on the configured CodigoUfEmitente.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Services.Eventos.Enderecadores
{
    public class EnderecadorNomeServicoCTe
    {
        private readonly Configuracao _configuracao;
        private readonly ServicoCTe _servicoNfe;

        public EnderecadorNomeServicoCTe(Configuracao configuracao, ServicoCTe servicoNfe)
        {
            _configuracao = configuracao;
            _servicoNfe = servicoNfe;
        }

        public string DefinirNomeServico()
        {
            switch (_servicoNfe)
            {
                // The name depends on configuration; see ObterNomeServicoRecepcaoCte.
                case ServicoCTe.CteRecepcao: return ObterNomeServicoRecepcaoCte();
                case ServicoCTe.CteRecepcaoOS: return ObterNomeServicoRecepcaoOsCte();
                case ServicoCTe.CteRetRecepcao: return "CteRetRecepcao";
                case ServicoCTe.CteConsultaProtocolo: return "CTeConsultaV4";
                case ServicoCTe.CteStatusServico: return "CTeStatusServicoV4";
                // All three event services share one name, which is chosen by
                // ObterNomeServicoRecepcaoEventoCte.
                case ServicoCTe.RecepcaoEventoCancelamento:
                case ServicoCTe.RecepcaoEventoCartaCorrecao:
                case ServicoCTe.RecepcaoEventoDesacordo: 
                    return ObterNomeServicoRecepcaoEventoCte();
                case ServicoCTe.CteDistribuicaoDFe: return "CteDistribuicaoDFe";
                // A service with no mapping throws here, in the same way as
                // EnderecadorNomeMetodoCTe.
                default: throw new Exception("Nome do método não definido.");
            }
        }

        /// <summary>
        /// CodigoUfEmitente is read at call time, so a change to the configuration after
        /// construction still takes effect.
        /// </summary>
        private string ObterNomeServicoRecepcaoCte()
        {
            int codEstado = _configuracao.CodigoUfEmitente;
            // When the code is 50, the name ends in "Service"; for example, 50 gives
            // "CTeRecepcaoSincV4Service" and any other code gives "CTeRecepcaoSincV4".
            if (codEstado == 50)
            {
                return "CTeRecepcaoSincV4Service";
            }
            return "CTeRecepcaoSincV4";
        }

        private string ObterNomeServicoRecepcaoOsCte()
        {
            int codEstado = _configuracao.CodigoUfEmitente;
            // This follows the same rule: code 50 gives "CTeRecepcaoOSV4Service" and any other
            // code gives "CTeRecepcaoOSV4".
            if (codEstado == 50)
            {
                return "CTeRecepcaoOSV4Service";
            }
            return "CTeRecepcaoOSV4";
        }

        private string ObterNomeServicoRecepcaoEventoCte()
        {
            int codEstado = _configuracao.CodigoUfEmitente;
            // This follows the same rule for events: code 50 adds the "Service" suffix.
            if (codEstado == 50)
            {
                return "CTeRecepcaoEventoV4Service";
            }
            return "CTeRecepcaoEventoV4";
        }
    }
}
