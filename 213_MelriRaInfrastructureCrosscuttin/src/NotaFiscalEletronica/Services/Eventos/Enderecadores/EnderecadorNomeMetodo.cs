/*
 * Maps the chosen web service, the document type and the emitter's state code to the SOAP method
 * name used in the call. The base class calls it once for each send, after the service name has
 * been set. Any service not listed in the switch makes it throw.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos.Enderecadores
{
    /// <summary>
    /// Holds no state beyond the two values given to the constructor, so each call with the same
    /// inputs returns the same name.
    /// </summary>
    public class EnderecadorNomeMetodo
    {
        private readonly ConfiguracaoNfe _configuracao;
        private readonly ServicoNFe _servicoNfe;

        public EnderecadorNomeMetodo(ConfiguracaoNfe configuracao, ServicoNFe servicoNfe)
        {
            _configuracao = configuracao;
            _servicoNfe = servicoNfe;
        }

        /// <summary>
        /// Any TipoDocumento other than Nfe takes the NFC-e branch. The zip batch, recipient
        /// manifestation, situation query and distribution services ignore the document type.
        /// </summary>
        public string DefinirNomeMetodo()
        {
            switch (_servicoNfe)
            {
                case ServicoNFe.ConsultaStatusServicoNFe:
                    // Both branches here return the same string, so the document type has no
                    // effect on the result today. The same holds for the batch send and batch
                    // query pairs.
                    return _configuracao.TipoDocumento != TipoDocumento.Nfe ? ObterNomeMetodoStatusServicoNfce() : ObterNomeMetodoStatusServicoNfe();
                case ServicoNFe.EnviarLoteNFe:
                    return _configuracao.TipoDocumento != TipoDocumento.Nfe ? ObterNomeMetodoEnviarLoteNfce() : ObterNomeMetodoEnviarLoteNfe();
                case ServicoNFe.EnviarLoteNFeZip:
                    return ObterNomeMetodoEnviarLoteNfeZip();
                case ServicoNFe.ConsultaSituacaoLoteNFe:
                    return _configuracao.TipoDocumento != TipoDocumento.Nfe ? ObterNomeMetodoConsultaSituacaoLoteNfce() : ObterNomeMetodoConsultaSituacaoLoteNfe();
                case ServicoNFe.InutilizarNumerosNFe:
                    return _configuracao.TipoDocumento != TipoDocumento.Nfe ? ObterNomeMetodoInutilizarNumerosNfce() : ObterNomeMetodoInutilizarNumerosNfe();
                // Five event services share one pair of methods, so a new event type also needs a
                // case here, or it ends in the exception below.
                case ServicoNFe.EventoCCe:
                case ServicoNFe.EventoCancelamento:
                case ServicoNFe.EventoCancelamentoSubstituicao:
                case ServicoNFe.Econf:
                case ServicoNFe.EconfCancelamento:
                    return _configuracao.TipoDocumento != TipoDocumento.Nfe ? ObterNomeMetodoRecepcaoEventoNfce() : ObterNomeMetodoRecepcaoEventoNfe();
                case ServicoNFe.EventoManifestacaoDestinatario:
                    return ObterNomeMetodoManifestacaoDestinatario();
                case ServicoNFe.ConsultaSituacaoNFe:
                    return ObterNomeMetodoConsultaSituacaoNfeNfce();
                case ServicoNFe.DistribuicaoInformacoesDFe:
                    return ObterNomeMetodoDistribuicaoInformacoesDFe();
            }

            // This is reached for any ServicoNFe value without a case, including values added to
            // the enum later.
            throw new Exception("Nome do método não definido.");
        }

        private string ObterNomeMetodoStatusServicoNfe()
        {
            return "nfeStatusServicoNF";
        }

        private string ObterNomeMetodoStatusServicoNfce()
        {
            return "nfeStatusServicoNF";
        }

        private string ObterNomeMetodoEnviarLoteNfe()
        {
            return "nfeAutorizacaoLote";
        }

        private string ObterNomeMetodoEnviarLoteNfce()
        {
            return "nfeAutorizacaoLote";
        }

        private string ObterNomeMetodoEnviarLoteNfeZip()
        {
            return "nfeAutorizacaoLoteZip";
        }

        private string ObterNomeMetodoConsultaSituacaoLoteNfe()
        {
            return "nfeRetAutorizacaoLote";
        }

        private string ObterNomeMetodoConsultaSituacaoLoteNfce()
        {
            return "nfeRetAutorizacaoLote";
        }

        /// <summary>
        /// For NF-e number voiding, state code 29 gets "nfeInutilizacao" and every other code gets
        /// "nfeInutilizacaoNF". NFC-e voiding always uses the second name.
        /// </summary>
        private string ObterNomeMetodoInutilizarNumerosNfe()
        {
            switch (_configuracao.CodigoUfEmitente)
            {
                case 29:
                    return "nfeInutilizacao";
                default:
                    return "nfeInutilizacaoNF";
            }
        }

        private string ObterNomeMetodoInutilizarNumerosNfce()
        {
            return "nfeInutilizacaoNF";
        }

        /// <summary>
        /// For NF-e events, only state code 41 uses the "NF" suffix. For example, a
        /// CodigoUfEmitente of 41 gives "nfeRecepcaoEventoNF", and 35 gives "nfeRecepcaoEvento".
        /// </summary>
        private string ObterNomeMetodoRecepcaoEventoNfe()
        {
            switch (_configuracao.CodigoUfEmitente)
            {
                case 41:
                    return "nfeRecepcaoEventoNF";
                default:
                    return "nfeRecepcaoEvento";
            }
        }

        /// <summary>
        /// For NFC-e events, both 35 and 41 use the "NF" suffix, so code 35 gets a different name
        /// here than in the NF-e version.
        /// </summary>
        private string ObterNomeMetodoRecepcaoEventoNfce()
        {
            switch (_configuracao.CodigoUfEmitente)
            {
                case 35:
                case 41:
                    return "nfeRecepcaoEventoNF";
                default:
                    return "nfeRecepcaoEvento";
            }
        }

        private string ObterNomeMetodoManifestacaoDestinatario()
        {
            return "nfeRecepcaoEventoNF";
        }

        private string ObterNomeMetodoConsultaSituacaoNfeNfce()
        {
            return "nfeConsultaNF";
        }

        private string ObterNomeMetodoDistribuicaoInformacoesDFe()
        {
            return "nfeDistDFeInteresse";
        }
    }
}
