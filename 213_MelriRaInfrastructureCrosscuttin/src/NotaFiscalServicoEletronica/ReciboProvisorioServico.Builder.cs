/*
 * Fluent setters for ReciboProvisorioServico. Each Com... method stores one value in a private
 * field or protected-set property and returns the same instance, so calls chain after Criar().
 * Most setters store the argument unchanged, and the derived texts (dates, 1/2 flags, Operacao,
 * document types) are computed later by the getters in the other part of the class, so their
 * inputs can be set in any order. ComNumeroProcesso is the exception: it reads ExigibilidadeISS
 * when it is called. Several int setters ignore 0 and several nullable setters ignore null, which
 * leaves the earlier value in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public partial class ReciboProvisorioServico
    {
        /// <summary>
        /// The stored lot is the only source of CpfCnpjPrestador, InscricaoMunicipalPrestador and
        /// RazaoSocialPrestador. Those getters read it whenever Obter collects properties, so the
        /// lot should be set before Obter runs.
        /// </summary>
        public ReciboProvisorioServico ComLote(Lote lote)
        {
            _lote = lote;
            return this;
        }

        /// <summary>
        /// Exposed read-only as NumeroRps. There is no separate setter for the RPS number, so this
        /// sequence is the number that gets emitted.
        /// </summary>
        public ReciboProvisorioServico ComSequencia(long sequencia)
        {
            _sequencia = sequencia;
            return this;
        }

        /// <summary>
        /// Stored as given. A null or empty series is simply left out, because Obter skips
        /// properties whose text is null or empty.
        /// </summary>
        public ReciboProvisorioServico ComSerieRps(string serierps)
        {
            SerieRps = serierps;
            return this;
        }


        /// <summary>
        /// Exposed read-only through TipoRps and emitted as given when non-empty.
        /// </summary>
        public ReciboProvisorioServico ComTipoRps(string tipoRps)
        {
            _tipoRps = tipoRps;
            return this;
        }

        /// <summary>
        /// This one date feeds DataEmissao, DataVencimento and, for RioBranco and CriciumaIss,
        /// Competencia. Each getter formats it according to the PadraoNfse current when Obter runs,
        /// not when this is called.
        /// </summary>
        public ReciboProvisorioServico ComDataEmissao(DateTime dataEmissao)
        {
            _dataEmissao = dataEmissao;
            return this;
        }

        /// <summary>
        /// OptanteSimplesNacional turns true into 1 and false into 2. A false flag therefore still
        /// produces an emitted value instead of being skipped.
        /// </summary>
        public ReciboProvisorioServico ComOptanteSimplesNacional(bool optanteSimplesNacional)
        {
            _optanteSimplesNacional = optanteSimplesNacional;
            return this;
        }

        /// <summary>
        /// Stored independently of ComCancelada. Giving a reason does not mark the RPS cancelled,
        /// because SituacaoNota depends only on the cancelled flag.
        /// </summary>
        public ReciboProvisorioServico ComMotCancelamento(string motcancelamento)
        {
            MotCancelamento = motcancelamento;
            return this;
        }

        public ReciboProvisorioServico ComRegimeApuracaoTributaria(int regimeApuracaoTributaria)
        {
            // 0 maps to an empty string, which Obter drops, so 0 means not informed. Any other
            // value is kept as its decimal text, e.g. 3 becomes "3".
            RegimeApuracaoTributaria = regimeApuracaoTributaria.Equals(0) ? string.Empty : regimeApuracaoTributaria.ToString();
            return this;
        }

        public ReciboProvisorioServico ComIncentivadorCultural(bool incentivadorCultural)
        {
            // Uses the same mapping as the Simples Nacional flag: IncentivadorCultural is 1 when
            // true and 2 when false.
            _incentivadorCultural = incentivadorCultural;
            return this;
        }

        public ReciboProvisorioServico ComIncentivoFiscal(bool incentivoFiscal)
        {
            // IncentivoFiscal is 1 when true and 2 when false, so this flag is always emitted.
            _incentivoFiscal = incentivoFiscal;
            return this;
        }

        public ReciboProvisorioServico ComTipoTributacao(TipoTributacaoIss tipoTributacao)
        {
            // Several getters read this type. TipoTributacao emits its integer, Tributavel tests
            // for TributavelDentroMunicipio or TributavelForaMunicipio, Operacao returns C for
            // IsencaoIss or Imune, and ResponsavelRetencao is non-null only for
            // RetidoFontePagador.
            _tipoTributacao = tipoTributacao;
            return this;
        }

        public ReciboProvisorioServico ComNaturezaTributacao(NaturezaTributacaoIss naturezaTributacao)
        {
            // Emitted only as the enum's integer value through NaturezaTributacao. The cast passes
            // any numeric value through, including one that no enum member defines.
            _naturezaTributacao = naturezaTributacao;
            return this;
        }

        public ReciboProvisorioServico ComRegimeEspecialTributacao(RegimeEspecialTributacao regimeEspecialTributacao)
        {
            // Emitted as an integer through RegimeEspecialTributacao. That property has no zero
            // check, so an enum left at its default is emitted as its default number.
            _regimeEspecialTributacao = regimeEspecialTributacao;
            return this;
        }

        public ReciboProvisorioServico ComCancelada(bool cancelada)
        {
            // SituacaoNota becomes 2 when true and 1 when left false.
            _cancelada = cancelada;
            return this;
        }

        public ReciboProvisorioServico ComNumeroRpsSubstituido(string numerorpssubstituido)
        {
            // A non-empty number also makes SerieRpsSubstituido "NF" and TipoRpsSubstituido "RPS".
            // A null or empty number leaves all three out of the output.
            NumeroRpsSubstituido = numerorpssubstituido;
            return this;
        }

        public ReciboProvisorioServico ComDataCompetencia(DateTime dataCompetencia)
        {
            // Competencia uses this date for every pattern except RioBranco and CriciumaIss, which
            // take the emission date instead. If this is never set, DateTime.MinValue is
            // formatted.
            _dataCompetencia = dataCompetencia;
            return this;
        }

        public ReciboProvisorioServico ComCodigoItemListaServico(string codigoItemListaServico)
        {
            CodigoItemListaServico = codigoItemListaServico;
            return this;
        }

        public ReciboProvisorioServico ComCodigoServicoNacional(string codigoServicoNacional)
        {
            // The property carries VerificarValorZero, so Obter drops a value of exactly "0" or
            // "0,00" along with null or empty.
            CodigoServicoNacional = codigoServicoNacional;
            return this;
        }

        public ReciboProvisorioServico ComCodigoSubItemListaServico(string codigosubitemlistaservico)
        {
            CodigoSubItemListaServico = codigosubitemlistaservico;
            return this;
        }

        public ReciboProvisorioServico ComCodigoCnae(string codigocnae)
        {
            CodigoCnae = codigocnae;
            return this;
        }

        public ReciboProvisorioServico ComCodigoNbs(string codigoNbs)
        {
            CodigoNbs = codigoNbs;
            return this;
        }

        public ReciboProvisorioServico ComCodigoTributacaoMunicipio(string codigotributacaomunicipio)
        {
            CodigoTributacaoMunicipio = codigotributacaomunicipio;
            return this;
        }

        public ReciboProvisorioServico ComNaturezaOperacao(string naturezaOperacao)
        {
            // An empty value is skipped. Otherwise the property's attribute makes Obter emit it
            // with an @ prefix, unless it is "0" or "0,00".
            NaturezaOperacao = naturezaOperacao;
            return this;
        }

        public ReciboProvisorioServico ComDiscriminacaoServico(string discriminacaoservico)
        {
            DiscriminacaoServico = discriminacaoservico;
            return this;
        }

        public ReciboProvisorioServico ComDescricaoRPS(string descricaorps)
        {
            DescricaoRPS = descricaorps;
            return this;
        }

        public ReciboProvisorioServico ComCodigoCidadePrestacao(string codigocidadeprestacao)
        {
            CodigoCidadePrestacao = codigocidadeprestacao;
            return this;
        }

        public ReciboProvisorioServico ComDescricaoCidadePrestacao(string descricaocidadeprestacao)
        {
            DescricaoCidadePrestacao = descricaocidadeprestacao;
            return this;
        }

        public ReciboProvisorioServico ComExigibilidadeISS(int exigibilidadeiss)
        {
            // This value is read in three places: ComNumeroProcesso checks it at call time,
            // MunicipioIncidencia becomes "0" when it is 2, and TipoImunidade is produced only
            // when it is 5. It is an int without a zero check, so an unset value is still emitted
            // as 0.
            ExigibilidadeISS = exigibilidadeiss;
            return this;
        }

        public ReciboProvisorioServico ComNumeroProcesso(string numeroProcesso)
        {
            // Keeps the number only when ExigibilidadeISS is already 6 or 7 and the text is
            // non-empty; otherwise it stores null. ComExigibilidadeISS(6) followed by
            // ComNumeroProcesso("123") keeps "123". The reverse order stores null, because
            // ExigibilidadeISS is still 0 at that moment and a later change does not re-evaluate
            // it.
            NumeroProcesso = (ExigibilidadeISS.Equals(6) || ExigibilidadeISS.Equals(7)) && !string.IsNullOrEmpty(numeroProcesso) ? numeroProcesso : null;
            return this;
        }

        public ReciboProvisorioServico ComMunicipioIncidencia(int municipioIncidencia)
        {
            // Stored as text. MunicipioIncidencia replaces it with "0" when ExigibilidadeISS is 2,
            // and its zero check then drops that entry, just as it drops an input of 0 here.
            _municipioIncidencia = municipioIncidencia.ToString();
            return this;
        }

        public ReciboProvisorioServico ComCodigoPais(string codigopais)
        {
            CodigoPais = codigopais;
            return this;
        }

        public ReciboProvisorioServico ComValorServicos(decimal valorservicos)
        {
            // Kept as a decimal. ValorServicos formats it with invariant culture, e.g. 1500.50m
            // becomes "1500.50" and any zero becomes "0". ObterValorServicos returns the raw
            // decimal.
            _valorServicos = valorservicos;
            return this;
        }

        public ReciboProvisorioServico ComValorDeducoes(decimal valordeducoes)
        {
            // A value above 0 makes Operacao return B. This applies only when there is no
            // intermediary and the taxation type is neither IsencaoIss nor Imune.
            _valorDeducoes = valordeducoes;
            return this;
        }

        public ReciboProvisorioServico ComValorPis(decimal valorpis)
        {
            _valorPis = valorpis;
            return this;
        }

        public ReciboProvisorioServico ComValorCofins(decimal valorcofins)
        {
            _valorCofins = valorcofins;
            return this;
        }

        public ReciboProvisorioServico ComValorInss(decimal valorinss)
        {
            _valorInss = valorinss;
            return this;
        }

        public ReciboProvisorioServico ComValorIr(decimal valorir)
        {
            _valorIr = valorir;
            return this;
        }

        public ReciboProvisorioServico ComValorCsll(decimal valorcsll)
        {
            _valorCsll = valorcsll;
            return this;
        }

        public ReciboProvisorioServico ComAliquotaPisProprio(decimal aliquotaPisProprio)
        {
            _aliquotaPisProprio = aliquotaPisProprio;
            return this;
        }

        public ReciboProvisorioServico ComAliquotaCofinsProprio(decimal aliquotaCofinsProprio)
        {
            _aliquotaCofinsProprio = aliquotaCofinsProprio;
            return this;
        }

        public ReciboProvisorioServico ComValorPisProprio(decimal valorPisProprio)
        {
            _valorPisProprio = valorPisProprio;
            return this;
        }

        public ReciboProvisorioServico ComValorCofinsProprio(decimal valorCofinsProprio)
        {
            _valorCofinsProprio = valorCofinsProprio;
            return this;
        }

        public ReciboProvisorioServico ComValorPisCofinsCsll(decimal valorPisCofinsCsll)
        {
            _valorPisCofinsCsll = valorPisCofinsCsll;
            return this;
        }

        public ReciboProvisorioServico ComValorIss(decimal valoriss)
        {
            _valorIss = valoriss;
            return this;
        }

        public ReciboProvisorioServico ComValorIssRetido(decimal valorissretido)
        {
            // Stored apart from ComIssRetido and ComTipoRetIss. None of the three setters derives
            // the others, so each must be given separately.
            _valorIssRetido = valorissretido;
            return this;
        }

        public ReciboProvisorioServico ComTotalRetencoes(decimal totalRetencoes)
        {
            _totalRetencoes = totalRetencoes;
            return this;
        }

        public ReciboProvisorioServico ComOutrasRetencoes(decimal outrasretencoes)
        {
            _outrasRetencoes = outrasretencoes;
            return this;
        }

        public ReciboProvisorioServico ComBaseCalculo(decimal basecalculo)
        {
            // Holds only the header's own base. The BaseCalculo property emits this value alone,
            // while ObterBaseCalculo adds each item's base on top of it.
            _baseCalculo = basecalculo;
            return this;
        }

        public ReciboProvisorioServico ComDescontoIncondicionado(decimal descontoincondicionado)
        {
            _descontoIncondicionado = descontoincondicionado;
            return this;
        }

        public ReciboProvisorioServico ComDescontoIncondicionadoServico(decimal descontoIncondicionadoServico)
        {
            _descontoIncondicionadoServico = descontoIncondicionadoServico;
            return this;
        }

        public ReciboProvisorioServico ComOutrosDescontos(decimal outrosDescontos)
        {
            _outrosDescontos = outrosDescontos;
            return this;
        }

        public ReciboProvisorioServico ComDescontoCondicionado(decimal descontocondicionado)
        {
            _descontoCondicionado = descontocondicionado;
            return this;
        }

        public ReciboProvisorioServico ComValorUnitarioServico(decimal valorunitarioservico)
        {
            _valorUnitarioServico = valorunitarioservico;
            return this;
        }

        public ReciboProvisorioServico ComValorIssServico(decimal valorissservico)
        {
            _valorIssServico = valorissservico;
            return this;
        }

        public ReciboProvisorioServico ComAliquotaIss(decimal aliquotaiss)
        {
            // The rate is stored unchanged. Whether a zero rate becomes an empty field depends on
            // PadraoNfse, which is checked when Obter runs.
            _aliquotaIss = aliquotaiss;
            return this;
        }

        public ReciboProvisorioServico ComAliquotaPis(decimal aliquotapis)
        {
            _aliquotaPis = aliquotapis;
            return this;
        }

        public ReciboProvisorioServico ComAliquotaCofins(decimal aliquotacofins)
        {
            _aliquotaCofins = aliquotacofins;
            return this;
        }

        public ReciboProvisorioServico ComAliquotaInss(decimal aliquotainss)
        {
            _aliquotaInss = aliquotainss;
            return this;
        }

        public ReciboProvisorioServico ComAliquotaIr(decimal aliquotair)
        {
            _aliquotaIr = aliquotair;
            return this;
        }

        public ReciboProvisorioServico ComAliquotaCsll(decimal aliquotacsll)
        {
            _aliquotaCsll = aliquotacsll;
            return this;
        }

        public ReciboProvisorioServico ComTelefonePrestador(string telefoneprestador)
        {
            TelefonePrestador = telefoneprestador;
            return this;
        }

        public ReciboProvisorioServico ComEnderecoPrestador(string enderecoPrestador)
        {
            EnderecoPrestador = enderecoPrestador;
            return this;
        }

        public ReciboProvisorioServico ComNumeroPrestador(string numeroPrestador)
        {
            NumeroPrestador = numeroPrestador;
            return this;
        }

        public ReciboProvisorioServico ComComplementoPrestador(string complementoPrestador)
        {
            ComplementoPrestador = complementoPrestador;
            return this;
        }

        public ReciboProvisorioServico ComBairroPrestador(string bairroPrestador)
        {
            BairroPrestador = bairroPrestador;
            return this;
        }

        public ReciboProvisorioServico ComCodigoCidadePrestador(int codigoCidadePrestador)
        {
            // Unlike the tomador city setter, this one stores 0 too. Its property has no zero
            // check, so an unset or zero code is emitted as 0.
            CodigoCidadePrestador = codigoCidadePrestador;
            return this;
        }

        public ReciboProvisorioServico ComDescricaoCidadePrestador(string descricaoCidadePrestador)
        {
            DescricaoCidadePrestador = descricaoCidadePrestador;
            return this;
        }

        public ReciboProvisorioServico ComEmailPrestador(string emailPrestador)
        {
            EmailPrestador = emailPrestador;
            return this;
        }

        public ReciboProvisorioServico ComInscricaoEstadualPrestador(string inscricaoEstadualPrestador)
        {
            InscricaoEstadualPrestador = inscricaoEstadualPrestador;
            return this;
        }

        public ReciboProvisorioServico ComCepPrestador(string cepPrestador)
        {
            CepPrestador = cepPrestador;
            return this;
        }

        /// <summary>
        /// CPF ou CNPJ
        /// </summary>
        public ReciboProvisorioServico ComCpfCnpjTomador(string cpfcnpjtomador)
        {
            // Only the length is used later. 11 characters give TipoDocumentoTomador "1" and
            // DescricaoDocumentoTomador "CPF". Any other non-null value gives "2" and "CNPJ".
            // Nothing here checks the digits.
            CpfCnpjTomador = cpfcnpjtomador;
            return this;
        }

        public ReciboProvisorioServico ComClassificacoTomador(int codigoClassificacao)
        {
            // Code 4 makes DescricaoDocumentoTomador return "OP" instead of CPF or CNPJ, when no
            // foreign document is set. The code itself is never emitted, since it lives only in a
            // private field.
            _codigoClassificacao = codigoClassificacao;
            return this;
        }

        public ReciboProvisorioServico ComRazaoSocialTomador(string razaosocialtomador)
        {
            // The name goes through HelperString.CopiarTexto with the argument 50 before being
            // stored. The other tomador text setters store their input as given.
            RazaoSocialTomador = HelperString.CopiarTexto(razaosocialtomador, 50);
            return this;
        }

        public ReciboProvisorioServico ComInscricaoMunicipalTomador(string inscricaomunicipaltomador)
        {
            InscricaoMunicipalTomador = inscricaomunicipaltomador;
            return this;
        }

        public ReciboProvisorioServico ComInscricaoEstadualTomador(string inscricaoestadualtomador)
        {
            InscricaoEstadualTomador = inscricaoestadualtomador;
            return this;
        }

        public ReciboProvisorioServico ComDocTomadorEstrangeiro(string doctomadorestrangeiro)
        {
            DocTomadorEstrangeiro = doctomadorestrangeiro;
            return this;
        }

        public ReciboProvisorioServico ComEnderecoTomador(string enderecotomador)
        {
            EnderecoTomador = enderecotomador;
            return this;
        }

        public ReciboProvisorioServico ComNumeroTomador(string numerotomador)
        {
            NumeroTomador = numerotomador;
            return this;
        }

        public ReciboProvisorioServico ComComplementoTomador(string complementotomador)
        {
            ComplementoTomador = complementotomador;
            return this;
        }

        public ReciboProvisorioServico ComBairroTomador(string bairrotomador)
        {
            BairroTomador = bairrotomador;
            return this;
        }

        public ReciboProvisorioServico ComCodigoCidadeTomador(int codigocidadetomador)
        {
            // 0 returns without touching CodigoCidadeTomador, so an earlier non-zero code stays.
            // The property's zero check also keeps a never-set 0 out of the output.
            if (codigocidadetomador == 0)
            {
                return this;
            }

            CodigoCidadeTomador = codigocidadetomador;
            return this;
        }

        public ReciboProvisorioServico ComDescricaoCidadeTomador(string descricaocidadetomador)
        {
            DescricaoCidadeTomador = descricaocidadetomador;
            return this;
        }

        public ReciboProvisorioServico ComUfTomador(string uftomador)
        {
            UfTomador = uftomador;
            return this;
        }

        public ReciboProvisorioServico ComCepTomador(string ceptomador)
        {
            CepTomador = ceptomador;
            return this;
        }

        public ReciboProvisorioServico ComTipoTelefoneTomador(int tipoTelefoneTomador)
        {
            // 0 is ignored in the same way as the tomador city, so an earlier phone type survives
            // a later call with 0.
            if (tipoTelefoneTomador == 0)
            {
                return this;
            }

            TipoTelefoneTomador = tipoTelefoneTomador;
            return this;
        }

        public ReciboProvisorioServico ComDddTomador(string dddTomador)
        {
            DDDTomador = dddTomador;
            return this;
        }

        public ReciboProvisorioServico ComTelefoneTomador(string telefonetomador)
        {
            // Passed through HelperString.CopiarTexto with the arguments 0, 11 and true before
            // storing. The area code is kept separately by ComDddTomador.
            TelefoneTomador = HelperString.CopiarTexto(telefonetomador, 0, 11, true);
            return this;
        }

        public ReciboProvisorioServico ComEmailTomador(string emailtomador)
        {
            EmailTomador = emailtomador;
            return this;
        }

        public ReciboProvisorioServico ComCidadeEstrangeiraTomador(string cidadeestrangeiratomador)
        {
            CidadeEstrangeiraTomador = cidadeestrangeiratomador;
            return this;
        }

        public ReciboProvisorioServico ComPaisTomador(int paistomador)
        {
            // 0 leaves PaisTomador unchanged. Other codes go through
            // HelperInteger.ToStringLeftZero with the argument 4, and the property's zero check
            // applies to the result.
            if (paistomador == 0)
            {
                return this;
            }

            PaisTomador = HelperInteger.ToStringLeftZero(paistomador, 4);
            return this;
        }

        /// <summary>
        /// CPF ou CNPJ
        /// </summary>
        public ReciboProvisorioServico ComCpfCnpjIntermediario(string cpfcnpjintermediario)
        {
            // Any non-blank value switches Operacao to J. When the tax is retained at source, it
            // also switches ResponsavelRetencao from 1 to 2. Blank or null keeps both on the
            // values used without an intermediary.
            CpfCnpjIntermediario = cpfcnpjintermediario;
            return this;
        }

        public ReciboProvisorioServico ComInscricaoMunicipalIntermediario(string inscricaomunicipalintermediario)
        {
            InscricaoMunicipalIntermediario = inscricaomunicipalintermediario;
            return this;
        }

        public ReciboProvisorioServico ComRazaoSocialIntermediario(string razaosocialintermediario)
        {
            RazaoSocialIntermediario = razaosocialintermediario;
            return this;
        }

        public ReciboProvisorioServico ComNumeroNfseSubstituida(string numeronfsesubstituida)
        {
            NumeroNfseSubstituida = numeronfsesubstituida;
            return this;
        }

        public ReciboProvisorioServico ComDataEmissaoNfseSubstituida(DateTime dataemissaonfsesubstituida)
        {
            // DateTime.MinValue, which is the default, leaves DataEmissaoNfseSubstituida empty, so
            // the date is omitted unless a real one is given here.
            _dataEmissaoNfseSubstituida = dataemissaonfsesubstituida;
            return this;
        }

        public ReciboProvisorioServico ComValorLiquidoNfse(decimal valorLiquidoNfse)
        {
            _valorLiquidoNfse = valorLiquidoNfse;
            return this;
        }

        public ReciboProvisorioServico ComCodigoObra(string codigoobra)
        {
            CodigoObra = codigoobra;
            return this;
        }

        public ReciboProvisorioServico ComArt(string art)
        {
            Art = art;
            return this;
        }

        public ReciboProvisorioServico ComPercentualDeduzir(decimal percentualdeduzir)
        {
            // Emitted through PercentualDeduzir with FormatarValor. The companion DeducaoPor is
            // fixed to "Percentual", so the number is always read as a percentage.
            _percentualDeduzir = percentualdeduzir;
            return this;
        }

        public ReciboProvisorioServico ComCPFCNPJReferencia(string cpfcnpjreferencia)
        {
            CPFCNPJReferencia = cpfcnpjreferencia;
            return this;
        }

        public ReciboProvisorioServico ComValorTotalReferencia(decimal valortotalreferencia)
        {
            _valorTotalReferencia = valortotalreferencia;
            return this;
        }

        public ReciboProvisorioServico ComJustificativaDeducao(string justificativadeducao)
        {
            JustificativaDeducao = justificativadeducao;
            return this;
        }

        public ReciboProvisorioServico ComIdentificadorSistemaLegado(string identificadorsistemalegado)
        {
            IdentificadorSistemaLegado = identificadorsistemalegado;
            return this;
        }

        public ReciboProvisorioServico ComAssinatura(string assinatura)
        {
            Assinatura = assinatura;
            return this;
        }

        public ReciboProvisorioServico ComNumEmissorRps(long numemissorrps)
        {
            NumEmissorRps = numemissorrps;
            return this;
        }

        public ReciboProvisorioServico ComNumeroNfse(long numeronfse)
        {
            NumeroNfse = numeronfse;
            return this;
        }

        public ReciboProvisorioServico ComSerieNfse(string serienfse)
        {
            SerieNfse = serienfse;
            return this;
        }

        public ReciboProvisorioServico ComOutrasInformacoes(string outrasInformacoes)
        {
            OutrasInformacoes = outrasInformacoes;
            return this;
        }

        public ReciboProvisorioServico ComInformacoesComplementares(string informacoesComplementares)
        {
            InformacoesComplementares = informacoesComplementares;
            return this;
        }

        public ReciboProvisorioServico ComDataEmissaoNfse(DateTime dataemissaonfse)
        {
            // Unlike the substituted-note date, there is no MinValue check. If this is never
            // called, DataEmissaoNfse still emits DateTime.MinValue in the pattern's date format.
            _dataEmissaoNfse = dataemissaonfse;
            return this;
        }

        public ReciboProvisorioServico ComQuantidadeServicos(decimal quantidadeServicos)
        {
            _quantidadeServicos = quantidadeServicos;
            return this;
        }

        public ReciboProvisorioServico ComUnidadeServico(string unidadeServico)
        {
            UnidadeServico = unidadeServico;
            return this;
        }

        public ReciboProvisorioServico ComTipoLogradouroTomador(string tipoLogradouroTomador)
        {
            TipoLogradouroTomador = tipoLogradouroTomador;
            return this;
        }

        public ReciboProvisorioServico ComParticular(int particular)
        {
            // The property emits with an @ prefix when the value is non-zero, and is dropped when
            // it is 0.
            Particular = particular;
            return this;
        }

        public ReciboProvisorioServico ComObrigacao(int obrigacao)
        {
            // Same as Particular: a non-zero value is emitted with an @ prefix, and 0 is dropped.
            Obrigacao = obrigacao;
            return this;
        }

        public ReciboProvisorioServico ComValorBCPisCofins(decimal valorBCPisCofins)
        {
            _valorBCPisCofins = valorBCPisCofins;
            return this;
        }

        public ReciboProvisorioServico AdicionarItens(IList<Item> itens)
        {
            // Null or empty input returns without changes, so earlier items stay. A non-empty list
            // replaces any earlier items rather than appending to them. It is copied into a new
            // list, so later adds or removes on the caller's list are not seen.
            if (HelperObject.IsNotNull(itens) && itens.Any())
            {
                _itens = new List<Item>();
                _itens.AddRange(itens);
            }

            return this;
        }

        public ReciboProvisorioServico ComIssRetido(int issRetido)
        {
            // Stored with no zero check and emitted through IssRetido even when it is 0.
            // ComTipoRetIss is a separate value that ignores 0.
            _issRetido = issRetido;
            return this;
        }

        public ReciboProvisorioServico ComPadraoNfse(PadraoNfse padraoNfse)
        {
            // Read only inside getters, so it can be set at any point before Obter. It chooses the
            // date formats, the Tributavel style (1/2 for Criciuma, S/N otherwise), the tomador
            // document texts and the empty AliquotaIss rule in Obter.
            _padraoNfse = padraoNfse;
            return this;
        }

        public ReciboProvisorioServico ComNomeObra(string nomeObra)
        {
            NomeObra = nomeObra;
            return this;
        }

        public ReciboProvisorioServico ComEnderecoObra(string enderecoObra)
        {
            EnderecoObra = enderecoObra;
            return this;
        }

        public ReciboProvisorioServico ComNumeroObra(string numeroObra)
        {
            NumeroObra = numeroObra;
            return this;
        }

        public ReciboProvisorioServico ComBairroObra(string bairroObra)
        {
            BairroObra = bairroObra;
            return this;
        }

        public ReciboProvisorioServico ComComplementoObra(string complementoObra)
        {
            ComplementoObra = complementoObra;
            return this;
        }

        public ReciboProvisorioServico ComCodigoCidadeObra(int codigoCidadeObra)
        {
            // 0 leaves CodigoCidadeObra unchanged. Other codes are converted to text through
            // HelperObject.ToStringOrEmpty.
            if (codigoCidadeObra == 0)
            {
                return this;
            }

            CodigoCidadeObra = HelperObject.ToStringOrEmpty(codigoCidadeObra);
            return this;
        }

        public ReciboProvisorioServico ComDescricaoCidadeObra(string descricaoCidadeObra)
        {
            DescricaoCidadeObra = descricaoCidadeObra;
            return this;
        }

        public ReciboProvisorioServico ComUfObra(string ufObra)
        {
            UfObra = ufObra;
            return this;
        }

        public ReciboProvisorioServico ComPaisObra(int paisObra)
        {
            // 0 leaves PaisObra unchanged. Otherwise it goes through the same
            // HelperObject.ToStringOrEmpty conversion as the work's city code.
            if (paisObra == 0)
            {
                return this;
            }

            PaisObra = HelperObject.ToStringOrEmpty(paisObra);
            return this;
        }

        public ReciboProvisorioServico ComCepObra(string cepObra)
        {
            CepObra = cepObra;
            return this;
        }

        public ReciboProvisorioServico ComDataInicioObra(DateTime dataInicioObra)
        {
            // Feeds DataVigencia. DateTime.MinValue, the default, gives an empty string there, so
            // the date is omitted until this is called.
            _dataInicioObra = dataInicioObra;
            return this;
        }

        public ReciboProvisorioServico ComTipoRetIss(int issRetido)
        {
            // 0 leaves TipoRetIss unchanged. The property's zero check also keeps an unset value
            // out of the output.
            if (issRetido == 0)
            {
                return this;
            }

            TipoRetIss = issRetido;
            return this;
        }

        public ReciboProvisorioServico ComCodigoOperacao(string codigoOperacao)
        {
            CodigoOperacao = codigoOperacao;
            return this;
        }

        public ReciboProvisorioServico ComOperacaoPessoal(string operacaoPessoal)
        {
            OperacaoPessoal = operacaoPessoal;
            return this;
        }

        public ReciboProvisorioServico ComTipoOperacao(int tipoOperacao)
        {
            TipoOperacao = tipoOperacao;
            return this;
        }

        public ReciboProvisorioServico ComOrgaoGovernamental(int orgaoGovernamental)
        {
            // Stored as TipoEnteGovernamental, which is the name Obter emits. Its zero check drops
            // 0.
            TipoEnteGovernamental = orgaoGovernamental;
            return this;
        }

        public ReciboProvisorioServico ComClassifTributariaRegularIbsCbs(string classifTributariaRegularIbsCbs)
        {
            ClassifTributariaRegularIbsCbs = classifTributariaRegularIbsCbs;
            return this;
        }

        public ReciboProvisorioServico ComClassificacaoTributariaIbsCbs(string classificacaoTributariaIbsCbs)
        {
            ClassificacaoTributariaIbsCbs = classificacaoTributariaIbsCbs;
            return this;
        }

        public ReciboProvisorioServico ComSituacaoTributariaIbsCbs(string situacaoTributariaIbsCbs)
        {
            SituacaoTributariaIbsCbs = situacaoTributariaIbsCbs;
            return this;
        }

        public ReciboProvisorioServico ComTipoCstPisCofins(string tipoCstPisCofins)
        {
            // Stored as TipoCST, so the emitted key is TipoCST rather than the setter's name. "0"
            // is dropped by the zero check.
            TipoCST = tipoCstPisCofins;
            return this;
        }

        public ReciboProvisorioServico ComTipoRetPisCofins(int tipoRetPisCofins)
        {
            TipoRetPisCofins = tipoRetPisCofins;
            return this;
        }

        public ReciboProvisorioServico ComCodigoContribuinte(string codigoContribuinte)
        {
            CodigoContribuinte = codigoContribuinte;
            return this;
        }

        public ReciboProvisorioServico ComAnexoSimplesNacional(int anexoSimplesNacional)
        {
            // AnexoSimplesNacional carries a zero check, so 0 means not informed and produces no
            // entry.
            AnexoSimplesNacional = anexoSimplesNacional;
            return this;
        }

        public ReciboProvisorioServico ComAliquotaIbsEstadual(decimal aliquotaIbsEstadual)
        {
            _aliquotaIbsEstadual = aliquotaIbsEstadual;
            return this;
        }

        public ReciboProvisorioServico ComAliquotaIbsMunicipal(decimal aliquotaIbsMunicipal)
        {
            _aliquotaIbsMunicipal = aliquotaIbsMunicipal;
            return this;
        }

        public ReciboProvisorioServico ComAliquotaCbs(decimal aliquotaCbs)
        {
            _aliquotaCbs = aliquotaCbs;
            return this;
        }

        public ReciboProvisorioServico ComBaseCalculoIbsCbs(string baseCalculoIbsCbs)
        {
            BaseCalculoIbsCbs = baseCalculoIbsCbs;
            return this;
        }

        public ReciboProvisorioServico ComAliquotaEfetivaIbsEstadual(string aliquotaEfetivaIbsEstadual)
        {
            AliquotaEfetivaIbsEstadual = aliquotaEfetivaIbsEstadual;
            return this;
        }

        public ReciboProvisorioServico ComAliquotaEfetivaCbs(string aliquotaEfetivaCbs)
        {
            AliquotaEfetivaCbs = aliquotaEfetivaCbs;
            return this;
        }

        public ReciboProvisorioServico ComValorIbsEstadual(string valorIbsEstadual)
        {
            ValorIbsEstadual = valorIbsEstadual;
            return this;
        }

        public ReciboProvisorioServico ComValorIbsMunicipal(string valorIbsMunicipal)
        {
            ValorIbsMunicipal = valorIbsMunicipal;
            return this;
        }

        public ReciboProvisorioServico ComValorIbsTotal(string valorIbsTotal)
        {
            ValorIbsTotal = valorIbsTotal;
            return this;
        }

        public ReciboProvisorioServico ComValorCbs(string valorCbs)
        {
            ValorCbs = valorCbs;
            return this;
        }

        public ReciboProvisorioServico ComValorPercDiferimentoEstadual(string valorPercDiferimentoEstadual)
        {
            ValorPercDiferimentoEstadual = valorPercDiferimentoEstadual;
            return this;
        }

        public ReciboProvisorioServico ComValorPercDiferimentoMunicipal(string valorPercDiferimentoMunicipal)
        {
            ValorPercDiferimentoMunicipal = valorPercDiferimentoMunicipal;
            return this;
        }

        public ReciboProvisorioServico ComValorPercDiferimentoCbs(string valorPercDiferimentoCbs)
        {
            ValorPercDiferimentoCbs = valorPercDiferimentoCbs;
            return this;
        }

        public ReciboProvisorioServico ComCodigoCreditoPresumidoIbsCbs(string codigoCreditoPresumidoIbsCbs)
        {
            CodigoCreditoPresumidoIbsCbs = codigoCreditoPresumidoIbsCbs;
            return this;
        }

        public ReciboProvisorioServico ComMunicipioIncidenciaIbsCbs(string municipioIncidenciaIbsCbs)
        {
            MunicipioIncidenciaIbsCbs = municipioIncidenciaIbsCbs;
            return this;
        }

        public ReciboProvisorioServico ComTipoImunidade(TipoImunidade tipoImunidade)
        {
            // Emitted only when ExigibilidadeISS is 5. The value is mapped to a one-character code
            // when Obter reads TipoImunidade.
            _tipoImunidade = tipoImunidade;
            return this;
        }

        public ReciboProvisorioServico ComPercentualSimplesNacional(decimal percentualSimplesNacional)
        {
            _percentualSimplesNacional = percentualSimplesNacional;
            return this;
        }

        public ReciboProvisorioServico ComCodigoModoPrestacao(int? codigoModoPrestacao)
        {
            // Null leaves the earlier value. The property is nullable, so if it is never set it
            // reads null and Obter omits it.
            if (HelperObject.IsNull(codigoModoPrestacao))
            {
                return this;
            }

            CodigoModoPrestacao = codigoModoPrestacao;
            return this;
        }

        public ReciboProvisorioServico ComCodigoVinculoPrestacao(int? codigoVinculoPrestacao)
        {
            if (HelperObject.IsNull(codigoVinculoPrestacao))
            {
                return this;
            }

            CodigoVinculoPrestacao = codigoVinculoPrestacao;
            return this;
        }

        public ReciboProvisorioServico ComTipoMoedaEstrangeira(string tipoMoedaEstrangeira)
        {
            // Only null is ignored here. An empty string is stored, and Obter then omits it just
            // the same.
            if (HelperObject.IsNull(tipoMoedaEstrangeira))
            {
                return this;
            }

            TipoMoedaEstrangeira = tipoMoedaEstrangeira;
            return this;
        }

        public ReciboProvisorioServico ComValorServicosEstrangeiro(decimal? valorServicosEstrangeiro)
        {
            // Null is ignored. A stored value is emitted through its own ToString, not
            // FormatarValor, so it follows the current culture and may use a comma as decimal
            // separator.
            if (HelperObject.IsNull(valorServicosEstrangeiro))
            {
                return this;
            }

            ValorServicosEstrangeiro = valorServicosEstrangeiro;
            return this;
        }

        public ReciboProvisorioServico ComTipoFomentoPrestador(int? tipoFomentoPrestador)
        {
            if (HelperObject.IsNull(tipoFomentoPrestador))
            {
                return this;
            }

            // Null is ignored. Otherwise the number is written with at least two digits, e.g. 3
            // becomes "03" and 12 stays "12".
            TipoFomentoPrestador = tipoFomentoPrestador?.ToString("00");
            return this;
        }

        public ReciboProvisorioServico ComTipoFomentoTomador(int? tipoFomentoTomador)
        {
            if (HelperObject.IsNull(tipoFomentoTomador))
            {
                return this;
            }

            // Uses the same two-digit text as the prestador value, e.g. 7 becomes "07". Null
            // leaves the earlier value in place.
            TipoFomentoTomador = tipoFomentoTomador?.ToString("00");
            return this;
        }

        public ReciboProvisorioServico ComTipoMovimentacaoBens(int? tipoMovimentacaoBens)
        {
            // Null leaves the earlier value. A stored int is emitted as plain text, because the
            // nullable property has no zero check.
            if (HelperObject.IsNull(tipoMovimentacaoBens))
            {
                return this;
            }

            TipoMovimentacaoBens = tipoMovimentacaoBens;
            return this;
        }

        public ReciboProvisorioServico ComTipoMDIC(int? tipoMDIC)
        {
            if (HelperObject.IsNull(tipoMDIC))
            {
                return this;
            }

            TipoMDIC = tipoMDIC;
            return this;
        }

        public ReciboProvisorioServico ComInscricaoFiscalImovel(string inscricaoFiscalImovel)
        {
            InscricaoFiscalImovel = inscricaoFiscalImovel;
            return this;
        }

        public ReciboProvisorioServico ComCodigoCib(string codigoCib)
        {
            CodigoCib = codigoCib;
            return this;
        }

        public ReciboProvisorioServico ComEnderecoImovel(string enderecoImovel)
        {
            EnderecoImovel = enderecoImovel;
            return this;
        }

        public ReciboProvisorioServico ComCepImovel(string cepImovel)
        {
            CepImovel = cepImovel;
            return this;
        }

        public ReciboProvisorioServico ComCodigoPostalImovel(string codigoPostalImovel)
        {
            CodigoPostalImovel = codigoPostalImovel;
            return this;
        }

        public ReciboProvisorioServico ComCodigoCidadeImovel(int codigoCidadeImovel)
        {
            // 0 leaves CodigoCidadeImovel unchanged. Other codes are converted to text through
            // HelperObject.ToStringOrEmpty.
            if (codigoCidadeImovel == 0)
            {
                return this;
            }

            CodigoCidadeImovel = HelperObject.ToStringOrEmpty(codigoCidadeImovel);
            return this;
        }

        public ReciboProvisorioServico ComDescricaoCidadeImovel(string descricaoCidadeImovel)
        {
            DescricaoCidadeImovel = descricaoCidadeImovel;
            return this;
        }

        public ReciboProvisorioServico ComUfImovel(string ufImovel)
        {
            UfImovel = ufImovel;
            return this;
        }

        public ReciboProvisorioServico ComNumeroImovel(string numeroImovel)
        {
            NumeroImovel = numeroImovel;
            return this;
        }

        public ReciboProvisorioServico ComComplementoImovel(string complementoImovel)
        {
            ComplementoImovel = complementoImovel;
            return this;
        }

        public ReciboProvisorioServico ComBairroImovel(string bairroImovel)
        {
            BairroImovel = bairroImovel;
            return this;
        }
    }
}
