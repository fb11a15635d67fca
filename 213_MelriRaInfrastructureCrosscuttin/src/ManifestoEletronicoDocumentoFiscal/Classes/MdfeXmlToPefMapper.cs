/*
 * Turns the text of an authorized MDF-e XML for road transport into a request DTO for declaring a
 * transport operation, wrapped in a Result. Mapear parses the document and finds infMDFe. It
 * checks the required pieces one by one and returns a Failure with a message at the first one
 * missing. The private helpers each build one section: vehicles, payments, cargo data, and
 * origin/destination. Every element lookup goes through ValorOuVazio, which adds the MDF-e
 * namespace and returns trimmed text or an empty string, so a missing parent or child gives empty
 * values instead of exceptions. PefDeclaracaoOptions supplies the fields the XML lacks and can
 * override some XML values.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    /// <summary>
    /// Converte o XML autorizado do MDF-e (modal rodoviário) no DTO de declaração
    /// de operação de transporte (CIOT/PEF) da ANTT.
    /// </summary>
    internal static class MdfeXmlToPefMapper
    {
        /// <summary>
        /// Every lookup qualifies names with this namespace. If a document declares its elements in
        /// another namespace or in none, infMDFe is not found and Mapear fails.
        /// </summary>
        private static readonly XNamespace Mdfe = "http://www.portalfiscal.inf.br/mdfe";

        /// <summary>
        /// Checks run in a fixed order: contracted party, contracting party, start date, vehicles,
        /// then payments. Only the first failure is reported. options is read without a null check,
        /// so callers must pass an instance.
        /// </summary>
        public static Result<PefDeclaracaoOperacaoTransporteRequestDto> Mapear(
            string xmlMdfe, string idOperacaoTransporte, PefDeclaracaoOptions options)
        {
            if (string.IsNullOrWhiteSpace(xmlMdfe))
                return Result<PefDeclaracaoOperacaoTransporteRequestDto>.Failure("XML do MDF-e está vazio.");

            XDocument doc;
            try
            {
                // PreserveWhitespace keeps whitespace inside element text. ValorOuVazio trims
                // every value it reads, so padding never reaches the DTO.
                doc = XDocument.Parse(xmlMdfe, LoadOptions.PreserveWhitespace);
            }
            catch (Exception ex)
            {
                // Any parse exception is turned into a Failure result that carries the exception
                // message, so malformed XML never throws to the caller.
                return Result<PefDeclaracaoOperacaoTransporteRequestDto>.Failure($"XML do MDF-e inválido: {ex.Message}");
            }

            // Descendants finds infMDFe at any depth, so a bare MDFe root and a document that
            // wraps it both work. Only the first match is used.
            var infMDFe = doc.Descendants(Mdfe + "infMDFe").FirstOrDefault();
            if (infMDFe == null)
                return Result<PefDeclaracaoOperacaoTransporteRequestDto>.Failure("Elemento <infMDFe> não encontrado no XML.");

            // ide and emit may be null here. The helpers that read from them treat a null parent
            // as empty.
            var ide = infMDFe.Element(Mdfe + "ide");
            var emit = infMDFe.Element(Mdfe + "emit");
            var modal = infMDFe.Element(Mdfe + "infModal")?.Element(Mdfe + "rodo");
            var infAntt = modal?.Element(Mdfe + "infANTT");

            if (modal == null || infAntt == null)
                return Result<PefDeclaracaoOperacaoTransporteRequestDto>.Failure(
                    "MDF-e nao possui modal rodoviário com infANTT — CIOT só se aplica ao modal rodoviário.");

            // Contratado: CNPJ do emitente, ou CPF na falta dele.
            var cnpjEmit = ValorOuVazio(emit, "CNPJ");
            // The CNPJ takes priority. If emit is missing or has neither CNPJ nor CPF, the value
            // is empty and the next check fails.
            var cpfCnpjContratado = cnpjEmit.Length > 0 ? cnpjEmit : ValorOuVazio(emit, "CPF");
            if (string.IsNullOrEmpty(cpfCnpjContratado))
                return Result<PefDeclaracaoOperacaoTransporteRequestDto>.Failure("CPF/CNPJ do contratado não encontrado no MDF-e.");

            // RNTRC may be empty. In that case each vehicle gets a null RntrcVeiculo.
            var rntrcContratado = ValorOuVazio(infAntt, "RNTRC");

            // Contratante: primeiro infContratante (CNPJ ou CPF)
            var contratanteElem = infAntt.Elements(Mdfe + "infContratante").FirstOrDefault();
            // Only the first infContratante is the main contracting party. Its CNPJ is tried
            // first, then its CPF. Any other contractors are used only by
            // MapearContratantesCargFrac.
            var cpfCnpjContratante = contratanteElem == null ? string.Empty : ValorOuVazio(contratanteElem, "CNPJ");
            if (cpfCnpjContratante.Length == 0 && contratanteElem != null)
                cpfCnpjContratante = ValorOuVazio(contratanteElem, "CPF");
            if (string.IsNullOrEmpty(cpfCnpjContratante))
                return Result<PefDeclaracaoOperacaoTransporteRequestDto>.Failure("CPF/CNPJ do contratante não encontrado no infANTT do MDF-e.");

            var dhEmi = LerData(ide, "dhEmi");
            // If dhIniViagem is missing or unparsable, dhEmi is used instead. The check below
            // fails only when both are absent.
            var dhIniViagem = LerData(ide, "dhIniViagem") ?? dhEmi;
            if (dhIniViagem == null)
                return Result<PefDeclaracaoOperacaoTransporteRequestDto>.Failure("Data de início da viagem (dhIniViagem) não encontrada.");

            // DataFimViagem is a non-nullable DateTime, so an unset option holds
            // DateTime.MinValue. That case becomes the start date plus 30 days.
            var dataFimViagem = HelperObject.IsNull(options.DataFimViagem) || options.DataFimViagem == DateTime.MinValue
                ? dhIniViagem.Value.AddDays(30)
                : options.DataFimViagem;

            var indContingencia = !string.IsNullOrWhiteSpace(options.JustificativaContingencia);

            // The result is empty only when there is neither a veicTracao nor any veicReboque. A
            // list with trailers but no tractor passes this check.
            var veiculos = MapearVeiculos(modal, options, rntrcContratado);
            if (!veiculos.Any())
                return Result<PefDeclaracaoOperacaoTransporteRequestDto>.Failure("Nenhum veículo (veicTracao) encontrado no modal rodoviário.");

            // MapearPagamentos adds at least one entry per infPag, so this fails only when infANTT
            // has no infPag at all.
            var pagamentos = MapearPagamentos(infAntt, options);
            if (!pagamentos.Any())
                return Result<PefDeclaracaoOperacaoTransporteRequestDto>.Failure("Nenhuma forma de pagamento (infPag) encontrada no infANTT.");

            // Valor do frete: soma das parcelas (vParcela). Fallback: soma de vContrato.
            var valorFrete = pagamentos.Sum(p => p.ValorParcela ?? 0);
            // Only installment payments carry values; the other entries have a null ValorParcela
            // and count as 0. For example, installments of 1000.00 and 500.00 give 1500.00. A
            // single non-installment infPag with vContrato 2500.00 sums to 0, so 2500.00 comes
            // from the fallback.
            if (valorFrete <= 0)
                valorFrete = SomarValorContrato(infAntt);

            // Both calls may return null when the XML and options give nothing to fill. The DTO
            // then carries null for those sections.
            var dadosCarga = MapearDadosCarga(infMDFe, infAntt, cpfCnpjContratante, options);
            var origemDestino = MapearOrigemDestino(infMDFe, ide, options);

            // The indicators are copied into a new DTO only when the caller supplied them.
            // Otherwise the field stays null.
            PefIndicadoresOperacionaisDto indicadoresOperacionais = null;
            if (options.IndicadoresOperacionais != null)
            {
                var indInput = options.IndicadoresOperacionais;
                indicadoresOperacionais = new PefIndicadoresOperacionaisDto
                {
                    IndAltoDesempenho = indInput.IndAltoDesempenho,
                    IndRetornoVazio = indInput.IndRetornoVazio,
                    ComposicaoVeicular = indInput.ComposicaoVeicular,
                };
            }

            // If dhEmi is missing, DataDeclaracao falls back to the current local time. All dates
            // are formatted with the invariant culture. The recipient document is left null when
            // TipoOperacao is 3 or no recipient was given.
            var requestDto = new PefDeclaracaoOperacaoTransporteRequestDto
            {
                IdOperacaoTransporte = idOperacaoTransporte,
                TipoOperacao = options.TipoOperacao,
                CpfCnpjContratado = HelperString.RemoveCaracteresAlfanumerico(cpfCnpjContratado),
                RntrcContratado = HelperString.ApenasNumeros(rntrcContratado),
                CpfCnpjContratante = HelperString.RemoveCaracteresAlfanumerico(cpfCnpjContratante),
                CpfCnpjDestinatario = options.TipoOperacao == 3 || options.CpfCnpjDestinatario == null ? null : HelperString.RemoveCaracteresAlfanumerico(options.CpfCnpjDestinatario),
                ValorFrete = valorFrete,
                DataDeclaracao = (dhEmi ?? DateTime.Now).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
                IndContingencia = indContingencia,
                JustificativaContingencia = options.JustificativaContingencia,
                DataInicioViagem = dhIniViagem.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                DataFimViagem = dataFimViagem.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                Veiculos = veiculos,
                OrigemDestino = origemDestino,
                DadosCarga = dadosCarga,
                InfPagamento = pagamentos,
                InfIndicadoresOperacionais = indicadoresOperacionais,
            };

            return Result<PefDeclaracaoOperacaoTransporteRequestDto>.Success(requestDto);
        }

        /// <summary>
        /// The tractor always comes first, followed by the trailers in document order. Every
        /// vehicle gets the same contracted-party RNTRC. Axle counts come from options and are
        /// padded to two digits, so 3 becomes "03" and 12 stays "12".
        /// </summary>
        private static IEnumerable<PefVeiculoDto> MapearVeiculos(XElement rodo, PefDeclaracaoOptions options, string rntrcContratado)
        {
            var list = new List<PefVeiculoDto>();

            // Element returns only the first veicTracao. Any further tractors are ignored.
            var tracao = rodo.Element(Mdfe + "veicTracao");
            if (tracao != null)
            {
                list.Add(new PefVeiculoDto
                {
                    Placa = HelperString.RemoverPontoBarraHifen(ValorOuVazio(tracao, "placa")).ToUpperInvariant(),
                    RntrcVeiculo = rntrcContratado.Length > 0 ? rntrcContratado : null,
                    NumeroEixos = options.NumeroEixosVeiculoTracao.ToString("D2", CultureInfo.InvariantCulture),
                });
            }

            foreach (var reboque in rodo.Elements(Mdfe + "veicReboque"))
            {
                list.Add(new PefVeiculoDto
                {
                    Placa = HelperString.RemoverPontoBarraHifen(ValorOuVazio(reboque, "placa")).ToUpperInvariant(),
                    RntrcVeiculo = rntrcContratado.Length > 0 ? rntrcContratado : null,
                    NumeroEixos = options.NumeroEixosReboque.ToString("D2", CultureInfo.InvariantCulture),
                });
            }

            return list;
        }

        /// <summary>
        /// Pagamento a prazo (indPag=1) gera um pagamento por parcela (infPrazo).
        /// Caso contrário, gera um único pagamento com indPagamento=0 e sem data de vencimento.
        /// </summary>
        private static IEnumerable<PefInfPagamentoDto> MapearPagamentos(XElement infAntt, PefDeclaracaoOptions options)
        {
            var list = new List<PefInfPagamentoDto>();

            foreach (var infPag in infAntt.Elements(Mdfe + "infPag"))
            {
                // A missing or non-numeric indPag counts as 0 (paid at once). Only the value 1
                // selects installments.
                var indPag = LerInt(infPag, "indPag") ?? 0;
                var isPrazo = indPag == 1;

                var cnpj = ValorOuVazio(infPag, "CNPJ");
                // The document credited is the CNPJ, or else the CPF. It can end up empty when
                // infPag has neither.
                var documentoCreditado = cnpj.Length > 0 ? cnpj : ValorOuVazio(infPag, "CPF");

                var infBanc = infPag.Element(Mdfe + "infBanc");
                var parcelas = infPag.Elements(Mdfe + "infPrazo").ToList();

                // If indPag is 1 but there is no infPrazo, this branch is skipped and the code
                // falls through to the single non-installment entry below.
                if (isPrazo && parcelas.Count > 0)
                {
                    foreach (var prazo in parcelas)
                    {
                        var dVenc = ValorOuVazio(prazo, "dVenc");
                        // dVenc is passed through as the raw trimmed string. A missing vParcela
                        // becomes 0, which MontarPagamento turns into a null ValorParcela.
                        list.Add(MontarPagamento(
                            documentoCreditado, infBanc, indPagamento: 1,
                            numeroParcela: LerInt(prazo, "nParcela"),
                            dataVencimento: dVenc.Length > 0 ? dVenc : null,
                            valorParcela: LerDecimal(prazo, "vParcela") ?? 0,
                            options));
                    }
                    // Skips the single-entry path so an installment infPag does not also add a
                    // non-installment payment.
                    continue;
                }

                // A non-installment entry carries value 0 and so has a null ValorParcela. This is
                // why Mapear falls back to summing vContrato.
                list.Add(MontarPagamento(
                    documentoCreditado, infBanc,
                    indPagamento: 0,
                    numeroParcela: null,
                    dataVencimento: null,
                    valorParcela: 0,
                    options));
            }

            return list;
        }

        private static PefInfPagamentoDto MontarPagamento(
            string documentoCreditado,
            XElement banco,
            int indPagamento,
            int? numeroParcela,
            string dataVencimento,
            decimal valorParcela,
            PefDeclaracaoOptions options)
        {
            // Bank data counts as present only when infBanc exists and has a non-blank codBanco.
            // An infBanc without codBanco is treated as no bank.
            var temBanco = banco != null && !string.IsNullOrWhiteSpace(ValorOuVazio(banco, "codBanco"));

            // Tipo de pagamento: 2 com dados bancários, 5 sem eles, 6 quando há identificador PIX.
            var tipoPagamento = temBanco ? 2 : 5;

            var temPix = false;
            // A PIX identifier in options overrides the bank or no-bank type for every payment,
            // whatever the XML holds.
            if (!string.IsNullOrEmpty(options.IdentificadorPix))
            {
                temPix = true;
                tipoPagamento = 6;
            }

            // Bank code and branch come from the XML, but the account number comes from
            // options.IdentificadorMeioPagamento. All three are sent only for type 2. The PIX
            // fields are sent only for type 6.
            return new PefInfPagamentoDto
            {
                TipoPagamento = tipoPagamento,
                CodigoInstituicaoFinanceira = temBanco && !temPix ? HelperString.ApenasNumeros(ValorOuVazio(banco, "codBanco")) : null,
                NumeroAgencia = temBanco && !temPix ? HelperString.ApenasNumeros(ValorOuVazio(banco, "codAgencia")) : null,
                NumeroConta = temBanco && !temPix ? HelperString.ApenasNumeros(options.IdentificadorMeioPagamento) : null,
                CpfCnpjCreditado = HelperString.RemoveCaracteresAlfanumerico(documentoCreditado),
                IndPagamento = indPagamento,
                NumeroParcela = numeroParcela,
                DataVencimento = dataVencimento,
                ValorParcela = valorParcela > 0 ? valorParcela : (decimal?)null,
                IdentificadorPix = temPix ? options.IdentificadorPix : null,
                ChavePix = temPix ? options.ChavePix : null,
            };
        }

        private static PefDadosCargaDto MapearDadosCarga(XElement infMDFe, XElement infAntt, string cpfCnpjContratante, PefDeclaracaoOptions options)
        {
            var prodPred = infMDFe.Element(Mdfe + "prodPred");

            // tot may be missing. LerDecimal then returns null, and the weight falls back to 0.
            var pesoCarga = LerDecimal(infMDFe.Element(Mdfe + "tot"), "qCarga") ?? 0;
            var tpCarga = ValorOuVazio(prodPred, "tpCarga");
            var codigoNaturezaCarga = options.CodigoNaturezaCarga;
            // This is computed before the emptiness check because a non-null contractor list alone
            // is enough to emit cargo data.
            var contratantesCargFrac = MapearContratantesCargFrac(infAntt, cpfCnpjContratante, options);

            // Returns null only when there is no weight, no cargo type, no nature code and no
            // fractional contractors.
            if (pesoCarga <= 0 && string.IsNullOrWhiteSpace(tpCarga) && codigoNaturezaCarga == null && contratantesCargFrac == null)
                return null;

            return new PefDadosCargaDto
            {
                CodigoNaturezaCarga = codigoNaturezaCarga,
                PesoCarga = pesoCarga,
                CodigoTipoCarga = string.IsNullOrWhiteSpace(tpCarga) ? "5" : HelperObject.ToStringOrEmpty(HelperString.ToInt(tpCarga)),
                ContratantesCargFrac = contratantesCargFrac,
            };
        }

        /// <summary>
        /// No fracionado (tipo 2), lista os demais contratantes.
        /// Derivado do infContratante do MDF-e (excluindo o contratante principal).
        /// </summary>
        private static IEnumerable<string> MapearContratantesCargFrac(XElement infAntt, string cpfCnpjContratante, PefDeclaracaoOptions options)
        {
            // Contractor lists are produced only for TipoOperacao 2. Every other type returns
            // null.
            if (options.TipoOperacao != 2)
                return null;

            // The main party is normalized the same way as each candidate, so formatting
            // differences do not stop the match.
            var principal = HelperString.RemoveCaracteresAlfanumerico(cpfCnpjContratante);
            var lista = new List<string>();

            foreach (var contratante in infAntt.Elements(Mdfe + "infContratante"))
            {
                var cnpj = ValorOuVazio(contratante, "CNPJ");
                var cpf = cnpj.Length > 0 ? cnpj : ValorOuVazio(contratante, "CPF");
                if (!string.IsNullOrEmpty(cpf))
                {
                    cpf = HelperString.RemoveCaracteresAlfanumerico(cpf);
                    // Only entries equal to the main party are dropped. Other repeated documents
                    // stay in the list.
                    if (cpf != principal)
                        lista.Add(cpf);
                }
            }

            // Returns null instead of an empty list, so the all-empty check in MapearDadosCarga
            // sees no contractors.
            return lista.Count > 0 ? lista : null;
        }

        /// <summary>
        /// Dados de lotação (origem/destino da carga) do XML.
        /// Preenche coordenadas e CEPs do <c>infLocalCarrega</c>/<c>infLocalDescarrega</c>,
        /// com fallback dos códigos IBGE no <c>ide.infMunCarrega</c> e no <c>infDoc.infMunDescarga</c>.
        /// Os códigos de município de <see cref="PefDeclaracaoOptions"/> sobrepõem os do XML.
        /// </summary>
        private static IEnumerable<PefOrigemDestinoDto> MapearOrigemDestino(XElement infMDFe, XElement ide, PefDeclaracaoOptions options)
        {
            // infLotacao is optional. With it missing, all CEP and coordinate values below are
            // empty strings.
            var infLotacao = infMDFe.Element(Mdfe + "prodPred")?.Element(Mdfe + "infLotacao");

            var carrega = infLotacao?.Element(Mdfe + "infLocalCarrega");
            var descarga = infLotacao?.Element(Mdfe + "infLocalDescarrega");

            var cepOrigem = ValorOuVazio(carrega, "CEP");
            var cepDestino = ValorOuVazio(descarga, "CEP");
            var latOrigem = ValorOuVazio(carrega, "latitude");
            var lonOrigem = ValorOuVazio(carrega, "longitude");
            var latDestino = ValorOuVazio(descarga, "latitude");
            var lonDestino = ValorOuVazio(descarga, "longitude");

            var infMunCarrega = ide?.Element(Mdfe + "infMunCarrega");
            var infMunDescarga = infMDFe.Element(Mdfe + "infDoc")?.Element(Mdfe + "infMunDescarga");

            // Codes from options win over the XML. A blank XML code becomes null. Element reads
            // only the first infMunCarrega and the first infMunDescarga.
            var codMunOrigem = options.CodigoMunicipioOrigem ?? NullSeVazio(ValorOuVazio(infMunCarrega, "cMunCarrega"));
            var codMunDestino = options.CodigoMunicipioDestino ?? NullSeVazio(ValorOuVazio(infMunDescarga, "cMunDescarga"));

            // Only latitudes are tested here, not longitudes. A point with only a longitude does
            // not by itself stop the null return.
            if (string.IsNullOrEmpty(cepOrigem) && string.IsNullOrEmpty(cepDestino)
                && string.IsNullOrEmpty(latOrigem) && string.IsNullOrEmpty(latDestino)
                && string.IsNullOrEmpty(codMunOrigem) && string.IsNullOrEmpty(codMunDestino))
            {
                return null;
            }

            // Por ponto: coordenadas têm precedência sobre o CEP, e o CEP sobre o código do município.
            var temCoordOrigem = latOrigem.Length > 0 && lonOrigem.Length > 0;
            // Coordinates count only when both latitude and longitude are present. A point with
            // only one of them falls back to the CEP or the municipality code.
            var temCoordDestino = latDestino.Length > 0 && lonDestino.Length > 0;

            // For each point only one kind of location is sent. For example, a point with
            // coordinates and a CEP sends only the coordinates. A point with only a CEP sends the
            // CEP as digits. A point with neither sends the municipality code. A comma in a
            // coordinate is changed to a dot.
            var origem = new PefLocalDto
            {
                CodigoMunicipioOrigem = temCoordOrigem ? null : (string.IsNullOrEmpty(cepOrigem) ? codMunOrigem : null),
                CepOrigem = temCoordOrigem ? null : (cepOrigem.Length > 0 ? HelperString.ApenasNumeros(cepOrigem) : null),
                LatitudeOrigem = temCoordOrigem ? latOrigem.Replace(",", ".") : null,
                LongitudeOrigem = temCoordOrigem ? lonOrigem.Replace(",", ".") : null,
            };
            var destino = new PefLocalDto
            {
                CodigoMunicipioDestino = temCoordDestino ? null : (string.IsNullOrEmpty(cepDestino) ? codMunDestino : null),
                CepDestino = temCoordDestino ? null : (cepDestino.Length > 0 ? HelperString.ApenasNumeros(cepDestino) : null),
                LatitudeDestino = temCoordDestino ? latDestino.Replace(",", ".") : null,
                LongitudeDestino = temCoordDestino ? lonDestino.Replace(",", ".") : null,
            };

            // Always a single origin/destination pair. When no distance is given in options, it is
            // sent as 0.
            return new List<PefOrigemDestinoDto>
            {
                new PefOrigemDestinoDto { Origem = origem, Destino = destino, DistanciaPercorrida = options.DistanciaPercorridaKm ?? 0 }
            };
        }

        /// <summary>
        /// Fallback freight value. Each infPag with a missing or unparsable vContrato adds 0.
        /// </summary>
        private static decimal SomarValorContrato(XElement infAntt)
        {
            return infAntt.Elements(Mdfe + "infPag")
                .Sum(p => LerDecimal(p, "vContrato") ?? 0);
        }

        /// <summary>
        /// All reads from the XML pass through here. A null parent or a missing child gives an
        /// empty string, never null.
        /// </summary>
        private static string ValorOuVazio(XElement parent, string nomeFilho)
        {
            if (parent == null) return string.Empty;
            return parent.Element(Mdfe + nomeFilho)?.Value.Trim() ?? string.Empty;
        }

        /// <summary>
        /// Turns blank text into null so that the ?? fallbacks and the null-valued DTO fields work.
        /// </summary>
        private static string NullSeVazio(string s) => string.IsNullOrWhiteSpace(s) ? null : s;

        private static int? LerInt(XElement parent, string nomeFilho)
        {
            var v = ValorOuVazio(parent, nomeFilho);
            // Parsed with the invariant culture. Empty or non-numeric text gives null.
            return int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var valor) ? valor : (int?)null;
        }

        private static decimal? LerDecimal(XElement parent, string nomeFilho)
        {
            var v = ValorOuVazio(parent, nomeFilho);
            // Parsed with the invariant culture, so the dot is the decimal separator, as in
            // "1500.50".
            return decimal.TryParse(v, NumberStyles.Number, CultureInfo.InvariantCulture, out var valor) ? valor : (decimal?)null;
        }

        private static DateTime? LerData(XElement parent, string nomeFilho)
        {
            var v = ValorOuVazio(parent, nomeFilho);
            if (string.IsNullOrWhiteSpace(v)) return null;

            // A value with an offset, such as "T10:00:00-03:00", is converted to UTC and then to
            // the machine's local time. A value without an offset is assumed local and comes back
            // unchanged.
            if (DateTime.TryParse(v, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal | DateTimeStyles.AdjustToUniversal, out var dt))
                return dt.ToLocalTime();
            // If the invariant parse fails, it is retried with the current culture's format and
            // the result is returned as parsed.
            if (DateTime.TryParse(v, out dt)) return dt;

            return null;
        }
    }
}
