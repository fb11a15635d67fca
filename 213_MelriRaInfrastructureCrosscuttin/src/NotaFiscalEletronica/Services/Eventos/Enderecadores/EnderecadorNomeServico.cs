/*
 * Turns a ServicoNFe value into the web service name string, based on the configured document
 * type, emitter UF code and emission type. DefinirNomeServico picks one private method per service
 * group. Most of these return an "NFe"-prefixed name for any UF other than 13 and 51, and a
 * differently spelled name for those two. The Nfe variants also keep the "NFe" name under
 * ContingenciaSvcrs. Services not listed return an empty string.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Eventos.Enderecadores
{
    public class EnderecadorNomeServico
    {
        /// <summary>
        /// Both fields are fixed at construction, so one instance always resolves the same service,
        /// but the configuration properties are read anew on every call.
        /// </summary>
        private readonly ConfiguracaoNfe _configuracao;
        private readonly ServicoNFe _servicoNFe;

        public EnderecadorNomeServico(ConfiguracaoNfe configuracao, ServicoNFe servicoNFe)
        {
            _configuracao = configuracao;
            _servicoNFe = servicoNFe;
        }

        public string DefinirNomeServico()
        {
            // Any TipoDocumento other than Nfe goes to the Nfce variant, which differs only in
            // ignoring TipoEmissao.
            switch (_servicoNFe)
            {
                case ServicoNFe.ConsultaStatusServicoNFe:
                    if (_configuracao.TipoDocumento != Enum.TipoDocumento.Nfe)
                        return ObterNomeServicoStatusServiceNfce();

                    return ObterNomeServicoStatusServicoNfe();
                // Plain and zipped batch submission map to the same authorization name.
                case ServicoNFe.EnviarLoteNFe:
                case ServicoNFe.EnviarLoteNFeZip:
                    if (_configuracao.TipoDocumento != Enum.TipoDocumento.Nfe)
                        return ObterNomeServicoEnviarLoteNfce();

                    return ObterNomeServicoEnviarLoteNfe();
                case ServicoNFe.ConsultaSituacaoLoteNFe:
                    if (_configuracao.TipoDocumento != Enum.TipoDocumento.Nfe)
                        return ObterNomeServicoConsultaSituacaoLoteNfce();

                    return ObterNomeServicoConsultaSituacaoLoteNfe();
                case ServicoNFe.InutilizarNumerosNFe:
                    if (_configuracao.TipoDocumento != Enum.TipoDocumento.Nfe)
                        return ObterNomeServicoInutilizarNumerosNfce();

                    return ObterNomeServicoInutilizarNumerosNfe();
                // EventoCCe, both cancellation services and both Econf services share one event
                // reception name.
                case ServicoNFe.EventoCCe:
                case ServicoNFe.EventoCancelamento:
                case ServicoNFe.EventoCancelamentoSubstituicao:
                case ServicoNFe.Econf:
                case ServicoNFe.EconfCancelamento:
                    if (_configuracao.TipoDocumento != Enum.TipoDocumento.Nfe)
                        return ObterNomeServicoRecepcaoEventoNfce();

                    return ObterNomeServicoRecepcaoEventoNfe();
                // Manifestation and distribution ignore document type, UF and emission type; each
                // always returns one fixed name.
                case ServicoNFe.EventoManifestacaoDestinatario:
                    return ObterNomeServicoManifestacaoDestinatario();
                case ServicoNFe.ConsultaSituacaoNFe:
                    if (_configuracao.TipoDocumento != Enum.TipoDocumento.Nfe)
                        return ObterNomeServicoConsultaSituacaoNfce();

                    return ObterNomeServicoConsultaSituacaoNfe();
                case ServicoNFe.DistribuicaoInformacoesDFe:
                    return ObterNomeServicoDistribuicaoInformacoesDFe();
                // Any other ServicoNFe yields an empty string rather than an exception, so callers
                // must handle an empty name.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// UF 35 gives "NFeStatusServico4". UF 13 with ContingenciaSvcrs also gives
        /// "NFeStatusServico4". UF 13 or 51 with any other TipoEmissao gives "NfeStatusServico4",
        /// which differs only in the case of the "e".
        /// </summary>
        private string ObterNomeServicoStatusServicoNfe()
        {
            var codigoUfEmitente = _configuracao.CodigoUfEmitente;

            if (codigoUfEmitente != 13 && codigoUfEmitente != 51)
                return "NFeStatusServico4";

            if (_configuracao.TipoEmissao == Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoEmissao.ContingenciaSvcrs)
                return "NFeStatusServico4";

            return "NfeStatusServico4";
        }

        /// <summary>
        /// With no TipoEmissao check, UF 13 or 51 gets "NfeStatusServico4" even under
        /// ContingenciaSvcrs.
        /// </summary>
        private string ObterNomeServicoStatusServiceNfce()
        {
            var codigoUfEmitente = _configuracao.CodigoUfEmitente;

            if (codigoUfEmitente != 13 && codigoUfEmitente != 51)
                return "NFeStatusServico4";

            return "NfeStatusServico4";
        }

        /// <summary>
        /// Follows the same rule as the status name: "NFeAutorizacao4" outside UFs 13 and 51 or
        /// under ContingenciaSvcrs, and "NfeAutorizacao4" otherwise.
        /// </summary>
        private string ObterNomeServicoEnviarLoteNfe()
        {
            var codigoUfEmitente = _configuracao.CodigoUfEmitente;

            if (codigoUfEmitente != 13 && codigoUfEmitente != 51)
                return "NFeAutorizacao4";

            if (_configuracao.TipoEmissao == Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoEmissao.ContingenciaSvcrs)
                return "NFeAutorizacao4";

            return "NfeAutorizacao4";
        }

        private string ObterNomeServicoEnviarLoteNfce()
        {
            var codigoUfEmitente = _configuracao.CodigoUfEmitente;

            if (codigoUfEmitente != 13 && codigoUfEmitente != 51)
                return "NFeAutorizacao4";

            return "NfeAutorizacao4";
        }

        /// <summary>
        /// The batch result lookup uses the RetAutorizacao name with the same case split as the
        /// submission.
        /// </summary>
        private string ObterNomeServicoConsultaSituacaoLoteNfe()
        {
            var codigoUfEmitente = _configuracao.CodigoUfEmitente;

            if (codigoUfEmitente != 13 && codigoUfEmitente != 51)
                return "NFeRetAutorizacao4";

            if (_configuracao.TipoEmissao == Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoEmissao.ContingenciaSvcrs)
                return "NFeRetAutorizacao4";

            return "NfeRetAutorizacao4";
        }

        private string ObterNomeServicoConsultaSituacaoLoteNfce()
        {
            var codigoUfEmitente = _configuracao.CodigoUfEmitente;

            if (codigoUfEmitente != 13 && codigoUfEmitente != 51)
                return "NFeRetAutorizacao4";

            return "NfeRetAutorizacao4";
        }

        private string ObterNomeServicoInutilizarNumerosNfe()
        {
            var codigoUfEmitente = _configuracao.CodigoUfEmitente;
            if (codigoUfEmitente != 13 && codigoUfEmitente != 51)
                return "NFeInutilizacao4";

            if (_configuracao.TipoEmissao == Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoEmissao.ContingenciaSvcrs)
                return "NFeInutilizacao4";

            return "NfeInutilizacao4";
        }

        private string ObterNomeServicoInutilizarNumerosNfce()
        {
            var codigoUfEmitente = _configuracao.CodigoUfEmitente;

            if (codigoUfEmitente != 13 && codigoUfEmitente != 51)
                return "NFeInutilizacao4";

            return "NfeInutilizacao4";
        }

        /// <summary>
        /// Here UFs 13 and 51 outside ContingenciaSvcrs get "RecepcaoEvento4", which drops the
        /// prefix entirely instead of only changing its case.
        /// </summary>
        private string ObterNomeServicoRecepcaoEventoNfe()
        {
            var codigoUfEmitente = _configuracao.CodigoUfEmitente;

            if (codigoUfEmitente != 13 && codigoUfEmitente != 51)
                return "NFeRecepcaoEvento4";

            if (_configuracao.TipoEmissao == Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoEmissao.ContingenciaSvcrs)
                return "NFeRecepcaoEvento4";

            return "RecepcaoEvento4";
        }

        /// <summary>
        /// The Nfce variant gives "RecepcaoEvento4" for UFs 13 and 51 whatever the TipoEmissao.
        /// </summary>
        private string ObterNomeServicoRecepcaoEventoNfce()
        {
            var codigoUfEmitente = _configuracao.CodigoUfEmitente;

            if (codigoUfEmitente != 13 && codigoUfEmitente != 51)
                return "NFeRecepcaoEvento4";

            return "RecepcaoEvento4";
        }

        /// <summary>
        /// Always returns the NFe-prefixed event name, even for UFs 13 and 51, unlike
        /// ObterNomeServicoRecepcaoEventoNfe.
        /// </summary>
        private string ObterNomeServicoManifestacaoDestinatario()
        {
            return "NFeRecepcaoEvento4";
        }

        /// <summary>
        /// The name itself changes here, not only its case: "NFeConsultaProtocolo4" outside UFs 13
        /// and 51 or under ContingenciaSvcrs, otherwise "NfeConsulta4".
        /// </summary>
        private string ObterNomeServicoConsultaSituacaoNfe()
        {
            var codigoUfEmitente = _configuracao.CodigoUfEmitente;

            if (codigoUfEmitente != 13 && codigoUfEmitente != 51)
                return "NFeConsultaProtocolo4";

            if (_configuracao.TipoEmissao == Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoEmissao.ContingenciaSvcrs)
                return "NFeConsultaProtocolo4";

            return "NfeConsulta4";
        }

        private string ObterNomeServicoConsultaSituacaoNfce()
        {
            var codigoUfEmitente = _configuracao.CodigoUfEmitente;

            if (codigoUfEmitente != 13 && codigoUfEmitente != 51)
                return "NFeConsultaProtocolo4";

            return "NfeConsulta4";
        }

        /// <summary>
        /// Returns a fixed name with no version suffix.
        /// </summary>
        private string ObterNomeServicoDistribuicaoInformacoesDFe()
        {
            return "NFeDistribuicaoDFe";
        }
    }
}
