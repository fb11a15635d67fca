/*
 * Turns an MDF-e XML into a CIOT transport-operation declaration and sends it through
 * PefHttpClient, and also sends closing and cancellation requests for an existing operation.
 * GerarCiotMdfeAsync and PrepararCiotMdfe both go through MontarDeclaracao. That method first
 * pulls the emitter's CPF/CNPJ out of the XML, then asks CiotDllLoader for an operation
 * identifier, then hands the XML and that identifier to MdfeXmlToPefMapper. XML parsing and
 * identifier-generation errors are caught and returned as a failed Result, and the first failure
 * stops the chain. The class holds no state, and each call picks its environment from the
 * homologation test on Configuracao.TipoAmbiente or from the flag it is given.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services
{
    public sealed class MdfeService : IMdfeService
    {
        /// <summary>
        /// Returns the Result from PefHttpClient unchanged, so the caller sees either the build
        /// failure message or whatever the HTTP layer reports. The certificate sent is the one held
        /// in configuracao.CertificadoDigital.
        /// </summary>
        public async Task<Result<PefDeclaracaoOperacaoTransporteResponseDto>> GerarCiotMdfeAsync(
            Configuracao configuracao,
            string xmlMdfe,
            CancellationToken cancellationToken,
            PefDeclaracaoOptions options = null)
        {
            // An omitted options argument falls back to a default-constructed
            // PefDeclaracaoOptions, so the mapper does not receive null from this path.
            if (options == null)
                options = new PefDeclaracaoOptions();

            // The HTTP call below computes the same homologation test again, so the identifier
            // generator and the endpoint use the same environment within one call.
            var declaracaoResult = MontarDeclaracao(xmlMdfe, configuracao.TipoAmbiente == TipoAmbiente.Homologacao, options);
            if (declaracaoResult.IsFailure)
                return Result<PefDeclaracaoOperacaoTransporteResponseDto>.Failure(declaracaoResult.ErrorMessage);

            var result = await PefHttpClient.PostDeclaracaoAsync(
                declaracaoResult.Value,
                configuracao.CertificadoDigital.Certificado,
                configuracao.TipoAmbiente == TipoAmbiente.Homologacao,
                cancellationToken);

            return result;
        }

        /// <summary>
        /// Builds the request DTO without any network call. The order matters: the CPF/CNPJ is
        /// validated first because it is the generator's input, and the mapper needs the generated
        /// identifier. An exception from the generator becomes a failure whose text names the
        /// environment, for example "(Hom)" in homologation and "(Prod)" otherwise.
        /// </summary>
        private static Result<PefDeclaracaoOperacaoTransporteRequestDto> MontarDeclaracao(
            string xmlMdfe,
            bool isHomologacao,
            PefDeclaracaoOptions options)
        {
            var adquirenteResult = ExtrairCpfCnpjContratado(xmlMdfe);
            if (adquirenteResult.IsFailure)
                return Result<PefDeclaracaoOperacaoTransporteRequestDto>.Failure(adquirenteResult.ErrorMessage);

            string ciot;
            try
            {
                ciot = CiotDllLoader.GerarCiot(adquirenteResult.Value, isHomologacao);
            }
            catch (Exception ex)
            {
                return Result<PefDeclaracaoOperacaoTransporteRequestDto>.Failure(
                    $"Falha ao gerar IdOperacaoTransporte via DLL ({(isHomologacao ? "Hom" : "Prod")}): {ex.Message}");
            }

            // The mapper's Result is returned as it is, so mapping failures reach the caller with
            // their own message.
            return MdfeXmlToPefMapper.Mapear(xmlMdfe, ciot, options);
        }

        /// <summary>
        /// Returns the emitter's document number, which is the identifier generator's input. It
        /// fails on blank input, unparsable XML or a missing emit element. It also fails when the
        /// cleaned number's length is neither 11 nor 14, or when the vehicle owner's number differs
        /// from the emitter's.
        /// </summary>
        private static Result<string> ExtrairCpfCnpjContratado(string xmlMdfe)
        {
            if (string.IsNullOrWhiteSpace(xmlMdfe))
                return Result<string>.Failure("XML do MDF-e está vazio.");

            XDocument document;
            try
            {
                // Parse errors are caught here, so malformed XML becomes a failed Result instead
                // of an exception.
                document = XDocument.Parse(xmlMdfe);
            }
            catch (Exception ex)
            {
                return Result<string>.Failure($"XML do MDF-e inválido: {ex.Message}");
            }

            XNamespace ns = "http://www.portalfiscal.inf.br/mdfe";
            // Only the first emit in document order is used, and it must be in the MDF-e
            // namespace; an emit without that namespace is not found.
            var emit = document.Descendants(ns + "emit").FirstOrDefault();
            if (HelperObject.IsNull(emit))
                return Result<string>.Failure("Elemento (emit) não encontrado no MDFe.");

            // CNPJ is preferred over CPF, and the fallback only applies when the element is
            // absent. An empty CNPJ element yields an empty string, so CPF is not read and the
            // length check below fails.
            var cpfCnpj = emit.Element(ns + "CNPJ")?.Value
                          ?? emit.Element(ns + "CPF")?.Value
                          ?? string.Empty;

            cpfCnpj = HelperString.RemoverPontoBarraHifen(cpfCnpj.Trim());

            // 11 and 14 are the digit counts of a CPF and a CNPJ, so a 13-character value is
            // rejected.
            if (cpfCnpj.Length != 11 && cpfCnpj.Length != 14)
                return Result<string>.Failure("CPF/CNPJ do contratado ausente ou inválido no MDFe.");

            // ANTT: CIOT não pode ser emitido em nome próprio caso o veículo seja de terceiro
            // (proprietário informado no MDF-e -> transportador autônomo/TAC). Nesse caso o CIOT
            // deve ser gerado pela IPEF (Instituição de Pagamento), e não por execução direta.
            var prop = document.Descendants(ns + "veicTracao").FirstOrDefault()?.Element(ns + "prop");
            // The check passes when the first veicTracao has no prop. It also passes when the
            // prop's number is empty after cleanup.
            if (prop != null)
            {
                var propCpfCnpj = prop.Element(ns + "CNPJ")?.Value
                                  ?? prop.Element(ns + "CPF")?.Value
                                  ?? string.Empty;

                propCpfCnpj = HelperString.RemoverPontoBarraHifen(propCpfCnpj.Trim());

                // The comparison is exact on the cleaned strings, so an owner whose number equals
                // the emitter's is allowed.
                if (propCpfCnpj.Length > 0 && propCpfCnpj != cpfCnpj)
                {
                    return Result<string>.Failure(
                        "Geração de CIOT não suportada nesta operação: o veículo é de terceiro (proprietário informado no MDF-e), caracterizando contratação de transportador autônomo (TAC). Conforme a ANTT, o CIOT deve ser gerado por uma Instituição de Pagamento (IPEF) autorizada, e não pela emissão direta em nome próprio.");
                }
            }

            return Result<string>.Success(cpfCnpj);
        }

        /// <summary>
        /// Monta e serializa a declaracao PEF (CIOT) SEM enviar para a ANTT.
        /// Retorna a URL de envio e o JSON exato - util para inspecao/teste offline.
        /// </summary>
        public Result<PefDeclaracaoPreparadaDto> PrepararCiotMdfe(
            string xmlMdfe,
            bool isHomologacao,
            PefDeclaracaoOptions options = null)
        {
            if (options == null)
                options = new PefDeclaracaoOptions();

            // MontarDeclaracao still runs the identifier generator here, so only the HTTP post is
            // skipped.
            var declaracaoResult = MontarDeclaracao(xmlMdfe, isHomologacao, options);
            if (declaracaoResult.IsFailure)
                return Result<PefDeclaracaoPreparadaDto>.Failure(declaracaoResult.ErrorMessage);

            return Result<PefDeclaracaoPreparadaDto>.Success(new PefDeclaracaoPreparadaDto
            {
                UrlAntt = PefHttpClient.ObterUrlDeclaracao(isHomologacao),
                RequestJson = PefHttpClient.SerializarRequest(declaracaoResult.Value)
            });
        }

        /// <summary>
        /// Validates and cleans the operation code, then posts the closing request. The caller's
        /// options object is changed in place: its CodigoIdentificacaoOperacao is overwritten with
        /// the cleaned code, and any value set there before is discarded.
        /// </summary>
        public async Task<Result<PefEncerramentoResponseDto>> EncerrarCiotMdfeAsync(
            Configuracao configuracao,
            string codigoIdentificacaoOperacao,
            CancellationToken cancellationToken,
            PefEncerramentoRequestDto options)
        {
            if (string.IsNullOrWhiteSpace(codigoIdentificacaoOperacao))
                return Result<PefEncerramentoResponseDto>.Failure("CodigoIdentificacaoOperacao nao pode ser vazio.");

            codigoIdentificacaoOperacao = HelperString.RemoverPontoBarraHifen(codigoIdentificacaoOperacao.Trim());

            // Length is checked after cleanup, so a 15-character code fails with a message that
            // reports 15.
            if (codigoIdentificacaoOperacao.Length != 16)
                return Result<PefEncerramentoResponseDto>.Failure(
                    $"CodigoIdentificacaoOperacao deve ter 16 digitos (CIOT + codigo verificador). Informado: {codigoIdentificacaoOperacao.Length} digitos.");

            if (options == null)
                options = new PefEncerramentoRequestDto();

            options.CodigoIdentificacaoOperacao = codigoIdentificacaoOperacao;

            return await PefHttpClient.PostEncerramentoAsync(
                options,
                configuracao.CertificadoDigital.Certificado,
                configuracao.TipoAmbiente == TipoAmbiente.Homologacao,
                cancellationToken);
        }

        /// <summary>
        /// Applies the same 16-character code rule as EncerrarCiotMdfeAsync. It then requires a
        /// non-blank reason of at most 500 characters before building a new request, and the reason
        /// is trimmed when stored.
        /// </summary>
        public async Task<Result<PefCancelamentoResponseDto>> CancelarCiotMdfeAsync(
            Configuracao configuracao,
            string codigoIdentificacaoOperacao,
            CancellationToken cancellationToken,
            string motivoCancelamento)
        {
            if (string.IsNullOrWhiteSpace(codigoIdentificacaoOperacao))
                return Result<PefCancelamentoResponseDto>.Failure("CodigoIdentificacaoOperacao nao pode ser vazio.");

            codigoIdentificacaoOperacao = HelperString.RemoverPontoBarraHifen(codigoIdentificacaoOperacao.Trim());

            if (codigoIdentificacaoOperacao.Length != 16)
                return Result<PefCancelamentoResponseDto>.Failure(
                    $"CodigoIdentificacaoOperacao deve ter 16 digitos (CIOT + codigo verificador). Informado: {codigoIdentificacaoOperacao.Length} digitos.");

            if (string.IsNullOrWhiteSpace(motivoCancelamento))
                return Result<PefCancelamentoResponseDto>.Failure("MotivoCancelamento nao pode ser vazio.");

            if (motivoCancelamento.Length > 500)
                return Result<PefCancelamentoResponseDto>.Failure("MotivoCancelamento excede o limite de 500 caracteres.");

            var request = new PefCancelamentoRequestDto
            {
                CodigoIdentificacaoOperacao = codigoIdentificacaoOperacao,
                MotivoCancelamento = motivoCancelamento.Trim()
            };

            return await PefHttpClient.PostCancelamentoAsync(
                request,
                configuracao.CertificadoDigital.Certificado,
                configuracao.TipoAmbiente == TipoAmbiente.Homologacao,
                cancellationToken);
        }
    }
}
