/*
 * Builds one fixed-order text line, starting with the literal PNM, for a merchandise invoice item
 * in a tax accounting file. Callers start from Criar and chain Com methods. Most of them change a
 * field on the receiver and then return a fresh Pnm that Build copies from the whole state. The
 * getters turn raw fields into output text by tax rules: Simples Nacional swaps CST codes for
 * CSOSN codes, the regime decides whether PIS and COFINS appear, a -1 substitution modality blanks
 * ICMS substitution fields, and the IPI CST gates the IPI amounts. ObterLinha then concatenates
 * those getters in a fixed sequence.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Globalization;
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Pnm : IRegistro
    {
        /// <summary>
        /// Substitution modality code. The value -1 makes the getters blank the ICMS base, the
        /// retained ST base, the ST base to collect, the ST rate and the collected ST value. An
        /// instance from Criar holds 0, not -1, so those fields print until
        /// ComCodigoModalidadeBaseCalculoSt sets -1. The code is also passed to
        /// HelperTributacoes.ObterTipoSubstituicao.
        /// </summary>
        private int _codigoModalidadeBaseCalculoSt;
        /// <summary>
        /// Tax regime, read only by _geraPisCofins. The parameterless constructor leaves it at the
        /// enum's default value until ComRegimeTributario assigns one.
        /// </summary>
        private RegimeTributacaoArquivoFortesFiscal _regimeTributario;
        /// <summary>
        /// COFINS CST as an integer. It is printed with two digits, and 49 zeroes the COFINS base.
        /// It decides which COFINS rate and value columns are emitted and is passed to the
        /// natureza-receita lookup.
        /// </summary>
        private int _cstCofins;
        /// <summary>
        /// PIS counterpart of _cstCofins for the printed CST, the 49 base rule, the rate in reais,
        /// the value and the natureza-receita lookup.
        /// </summary>
        private int _cstPis;
        private int _naturezaReceitaPis;
        private int _naturezaReceitaCofins;
        /// <summary>
        /// When true, Csta and Cstb print empty strings and the two CSOSN getters print their codes
        /// instead. TributacaoIcms also switches its lookup input from _cstb to _csosn, and Fci
        /// depends on this flag through Csta.
        /// </summary>
        private bool _simplesNacional;
        private int _csta;
        private int _cstb;
        private int _codigoSituacaoTributariaCsosn;
        private int _csosn;
        private decimal _aliquotaCofinsPercentual;
        private decimal _aliquotaCofinsReais;
        private decimal _valorCofins;
        private decimal _aliquotaPisPercentual;
        private decimal _aliquotaPisReais;
        private decimal _valorPis;
        private bool _itemDerivadoPetroleo;
        /// <summary>
        /// Marks an outgoing item. It enables Fci for origin codes 3, 5 and 8 and suppresses the
        /// petroleum-derivative flag, which is printed only for incoming items.
        /// </summary>
        private bool _saida;
        private int _aliquotaSubstituicaoDecreto29560De08;
        private string _itemPedidoCompra;
        private string _fci;
        private decimal _valorIcmsSubstituicaoRecolhido;
        private decimal _aliquotaSubstituicaoTributaria;
        private decimal _custoAquisicaoSubstituicaoTributaria;
        private decimal _baseCalculoIcms;
        private decimal _baseCalculoSubstituicaoTributariaRetida;
        private decimal _baseCalculoSubstituicaoTributariaRecolher;
        private decimal _percentualAgregacaoSubstituicaoTributaria;
        private decimal _aliquotaFecopDiferencialAliquotas;
        private decimal _aliquotaCredito;
        private decimal _baseCalculoIcmsDiferencialAliquotas;
        private decimal _aliquotaOrigemDiferencial;
        private decimal _aliquotaInternaDiferencial;
        private decimal _baseCalculoIpi;
        private decimal _aliquotaIpi;
        private decimal _valorIpiContribuinteIpi;
        private decimal _baseCalculoCofins;
        private decimal _baseCalculoPis;
        /// <summary>
        /// When true, TipoCalculoCofins and TipoCalculoPis print 2, and every PIS and COFINS rate
        /// and value getter returns null whatever the CST.
        /// </summary>
        private bool _geraAliquotasEspecificas;
        /// <summary>
        /// Computed on each read rather than stored, so a later ComRegimeTributario changes it.
        /// Only Lucro Real and Lucro Presumido make it true. When false, the CST, natureza-receita,
        /// rate and value getters for PIS and COFINS return null, but the two base getters still
        /// print.
        /// </summary>
        private bool _geraPisCofins => _regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroReal || _regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroPresumido;

        /// <summary>
        /// Produces an all-default instance with zero numbers, false flags, null strings and null
        /// collections. Outside code reaches it only through Criar.
        /// </summary>
        private Pnm()
        { }
        /// <summary>
        /// Takes every stored value positionally, and Build calls it with the whole current state.
        /// Adding a field means adding a parameter here, an assignment below and an argument in
        /// Build at the same position. Shifting arguments by one silently swaps values of the same
        /// type, such as two decimals.
        /// </summary>
        private Pnm(bool simplesNacional,
                    bool saida,
                    int produto,
                    int cfop,
                    string cfoptransferencia,
                    int csta,
                    int cstb,
                    string unidademedida,
                    decimal quantidade,
                    decimal valorbruto,
                    decimal valoripinaocontribuinteipi,
                    decimal basecalculoicms,
                    decimal aliquotaicms,
                    decimal basecalculosubstituicaotributariaretida,
                    decimal icmssubstituicao,
                    int tiporecolhimento,
                    int codigoModalidadeBaseCalculoSt,
                    decimal custoaquisicaosubstituicaotributaria,
                    decimal percentualagregacaosubstituicaotributaria,
                    decimal basecalculosubstituicaotributariarecolher,
                    decimal aliquotasubstituicaotributaria,
                    decimal creditoorigem,
                    decimal valoricmssubstituicaorecolhido,
                    decimal valorCustoAquisicaoAntecipado,
                    decimal percentualagregacaoantecipado,
                    decimal aliquotainternaantecipado,
                    decimal creditoorigemantecipado,
                    decimal antecipadorecolhido,
                    decimal basecalculodiferencialaliquota,
                    decimal aliquotaorigemdiferencial,
                    decimal aliquotainternadiferencial,
                    decimal basecalculoipi,
                    decimal aliquotaipi,
                    decimal valoripicontribuinteipi,
                    string cstipi,
                    int cstcofins,
                    int cstpis,
                    decimal basecalculocofins,
                    decimal basecalculopis,
                    decimal valorfrete,
                    decimal valorseguro,
                    decimal valordesconto,
                    decimal valortotal,
                    int naturezareceitacofins,
                    int naturezareceitapis,
                    string indicadorespecialprodepe,
                    string codigoapuracaoprodepe,
                    int codigosituacaotributariacsosn,
                    int csosn,
                    decimal aliquotacofinspercentual,
                    decimal aliquotacofinsreais,
                    decimal valorcofins,
                    decimal aliquotapispercentual,
                    decimal aliquotapisreais,
                    decimal valorpis,
                    string codigoajustefiscal,
                    string pedidocompra,
                    string itempedidocompra,
                    decimal outrasdespesas,
                    string codigocontabil,
                    int itemnaocompoevalortotal,
                    string naturezacontribuicaoestornocofins,
                    string naturezacontribuicaoestornopis,
                    string naturezacreditoestornocofins,
                    string naturezacreditoestornopis,
                    string fci,
                    bool itemderivadopetroleo,
                    string recopi,
                    decimal percentualipidevolvido,
                    string motivodevolucaoipi,
                    string indicadorespecialincentivo,
                    decimal valoricmsdesonerado,
                    string motivodesoneracaoicms,
                    decimal basecalculodifefrencialaliquotas,
                    decimal aliquotafecopdiferencialaliquotas,
                    decimal aliquotaorigemdiferencialaliquotas,
                    decimal aliquotadestinodiferencialaliquotas,
                    int aliquotasubstituicaodecreto29560de08,
                    decimal exclusaobasecalculopiscofins,
                    decimal aliquotacredito,
                    IEnumerable<Cnm> cnm,
                    IEnumerable<Itm> itm,
                    IEnumerable<Dip> dip,
                    IEnumerable<Aip> aip,
                    IEnumerable<Cei> cei,
                    IEnumerable<Cvn> cvn,
                    RegimeTributacaoArquivoFortesFiscal regimeTributario,
                    bool geraAliquotasEspecificas)
        {
            _simplesNacional = simplesNacional;
            _saida = saida;
            _codigoModalidadeBaseCalculoSt = codigoModalidadeBaseCalculoSt;
            _regimeTributario = regimeTributario;
            Produto = produto;
            Cfop = cfop;
            CfopTransferencia = cfoptransferencia;
            _csta = csta;
            _cstb = cstb;
            UnidadeMedida = unidademedida;
            Quantidade = quantidade;
            ValorBruto = valorbruto;
            ValorIpiNaoContribuinteIpi = valoripinaocontribuinteipi;
            _baseCalculoIcms = basecalculoicms;
            AliquotaIcms = aliquotaicms;
            _baseCalculoSubstituicaoTributariaRetida = basecalculosubstituicaotributariaretida;
            IcmsSubstituicao = icmssubstituicao;
            TipoRecolhimento = tiporecolhimento;
            _custoAquisicaoSubstituicaoTributaria = custoaquisicaosubstituicaotributaria;
            _percentualAgregacaoSubstituicaoTributaria = percentualagregacaosubstituicaotributaria;
            _baseCalculoSubstituicaoTributariaRecolher = basecalculosubstituicaotributariarecolher;
            _aliquotaSubstituicaoTributaria = aliquotasubstituicaotributaria;
            CreditoOrigem = creditoorigem;
            _valorIcmsSubstituicaoRecolhido = valoricmssubstituicaorecolhido;
            ValorCustoAquisicaoAntecipado = valorCustoAquisicaoAntecipado;
            PercentualAgregacaoAntecipado = percentualagregacaoantecipado;
            AliquotaInternaAntecipado = aliquotainternaantecipado;
            CreditoOrigemAntecipado = creditoorigemantecipado;
            AntecipadoRecolhido = antecipadorecolhido;
            // This parameter fills the private ICMS differential base behind
            // BaseCalculoIcmsDiferencialAliquotas. The later, similarly named
            // basecalculodifefrencialaliquotas parameter fills the public
            // BaseCalculoDiferencialAliquotas, and the two land in separate columns of the line.
            _baseCalculoIcmsDiferencialAliquotas = basecalculodiferencialaliquota;
            _aliquotaOrigemDiferencial = aliquotaorigemdiferencial;
            _aliquotaInternaDiferencial = aliquotainternadiferencial;
            _baseCalculoIpi = basecalculoipi;
            _aliquotaIpi = aliquotaipi;
            _valorIpiContribuinteIpi = valoripicontribuinteipi;
            CstIpi = cstipi;
            _cstCofins = cstcofins;
            _cstPis = cstpis;
            _baseCalculoCofins = basecalculocofins;
            _baseCalculoPis = basecalculopis;
            ValorFrete = valorfrete;
            ValorSeguro = valorseguro;
            ValorDesconto = valordesconto;
            ValorTotal = valortotal;
            _naturezaReceitaCofins = naturezareceitacofins;
            _naturezaReceitaPis = naturezareceitapis;
            IndicadorEspecialProdepe = indicadorespecialprodepe;
            CodigoApuracaoProdepe = codigoapuracaoprodepe;
            _codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
            _csosn = csosn;
            _aliquotaCofinsPercentual = aliquotacofinspercentual;
            _aliquotaCofinsReais = aliquotacofinsreais;
            _valorCofins = valorcofins;
            _aliquotaPisPercentual = aliquotapispercentual;
            _aliquotaPisReais = aliquotapisreais;
            _valorPis = valorpis;
            CodigoAjusteFiscal = codigoajustefiscal;
            PedidoCompra = pedidocompra;
            _itemPedidoCompra = itempedidocompra;
            OutrasDespesas = outrasdespesas;
            CodigoContabil = codigocontabil;
            ItemNaoCompoeValorTotal = itemnaocompoevalortotal;
            NaturezaContribuicaoEstornoCofins = naturezacontribuicaoestornocofins;
            NaturezaContribuicaoEstornoPis = naturezacontribuicaoestornopis;
            NaturezaCreditoEstornoCofins = naturezacreditoestornocofins;
            NaturezaCreditoEstornoPis = naturezacreditoestornopis;
            _fci = fci;
            _itemDerivadoPetroleo = itemderivadopetroleo;
            Recopi = recopi;
            PercentualIpiDevolvido = percentualipidevolvido;
            MotivoDevolucaoIpi = motivodevolucaoipi;
            IndicadorEspecialIncentivo = indicadorespecialincentivo;
            ValorIcmsDesonerado = valoricmsdesonerado;
            MotivoDesoneracaoIcms = motivodesoneracaoicms;
            BaseCalculoDiferencialAliquotas = basecalculodifefrencialaliquotas;
            _aliquotaFecopDiferencialAliquotas = aliquotafecopdiferencialaliquotas;
            AliquotaOrigemDiferencialAliquotas = aliquotaorigemdiferencialaliquotas;
            AliquotaDestinoDiferencialAliquotas = aliquotadestinodiferencialaliquotas;
            _aliquotaSubstituicaoDecreto29560De08 = aliquotasubstituicaodecreto29560de08;
            ExclusaoBaseCalculoPisCofins = exclusaobasecalculopiscofins;
            _aliquotaCredito = aliquotacredito;
            _geraAliquotasEspecificas = geraAliquotasEspecificas;
            // Collections are stored by reference, so each copy made by Build shares the same
            // sequences as the instance it came from. ObterLinha does not write them.
            Cnm = cnm;
            Itm = itm;
            Dip = dip;
            Aip = aip;
            Cei = cei;
            Cvn = cvn;
        }

        /// <summary>
        /// Literal record identifier that ObterLinha puts ahead of every formatted field.
        /// </summary>
        public string Tipo => "PNM";
        public int Produto { get; protected set; }
        public int Cfop { get; protected set; }
        public string CfopTransferencia { get; protected set; }
        /// <summary>
        /// Empty under Simples Nacional, otherwise the plain integer text of _csta. Fci compares
        /// this string against 3, 5 and 8, so its format matters beyond the output column.
        /// </summary>
        public string Csta => _simplesNacional ? string.Empty : _csta.ToString();
        /// <summary>
        /// Empty under Simples Nacional. Otherwise _cstb goes through ToStringLeftZero with 2,
        /// which matches the 2-wide slot ObterLinha gives it.
        /// </summary>
        public string Cstb => _simplesNacional ? string.Empty : _cstb.ToStringLeftZero(2);
        public string UnidadeMedida { get; protected set; }
        public decimal Quantidade { get; protected set; }
        public decimal ValorBruto { get; protected set; }
        public decimal ValorIpiNaoContribuinteIpi { get; protected set; }
        /// <summary>
        /// Picks the code that applies, the CSOSN under Simples Nacional and the CSTB otherwise,
        /// and derives the ICMS taxation indicator from it through
        /// HelperTributacoes.ObterTributacaoIcms.
        /// </summary>
        public string TributacaoIcms => _simplesNacional ? HelperTributacoes.ObterTributacaoIcms(_csosn) : HelperTributacoes.ObterTributacaoIcms(_cstb);
        /// <summary>
        /// Pre-formats to a string so a missing base prints as empty text rather than a formatted
        /// zero. It is blank when the modality is -1 or the base is 0, and otherwise has two
        /// decimals. Example: modality 0 and base 1500 give DecimalToString(2) of 1500, while
        /// modality -1 gives empty whatever the base.
        /// </summary>
        public string BaseCalculoIcms => _codigoModalidadeBaseCalculoSt != -1 && _baseCalculoIcms != 0 ? _baseCalculoIcms.DecimalToString(2) : string.Empty;
        public decimal AliquotaIcms { get; protected set; }
        /// <summary>
        /// Same two-condition blanking as BaseCalculoIcms, applied to the retained substitution
        /// base.
        /// </summary>
        public string BaseCalculoSubstituicaoTributariaRetida => _codigoModalidadeBaseCalculoSt != -1 && _baseCalculoSubstituicaoTributariaRetida != 0 ? _baseCalculoSubstituicaoTributariaRetida.DecimalToString(2) : string.Empty;
        public decimal IcmsSubstituicao { get; protected set; }
        public int TipoRecolhimento { get; protected set; }
        /// <summary>
        /// Maps the modality code, -1 included, to the value for the 1-wide substitution type slot
        /// through HelperTributacoes.ObterTipoSubstituicao.
        /// </summary>
        public string TipoSubstituicao => HelperTributacoes.ObterTipoSubstituicao(_codigoModalidadeBaseCalculoSt);
        /// <summary>
        /// Blank only when the cost is zero. Unlike the base fields it ignores the modality, and so
        /// does the aggregation percentage below.
        /// </summary>
        public string CustoAquisicaoSubstituicaoTributaria => _custoAquisicaoSubstituicaoTributaria != 0 ? _custoAquisicaoSubstituicaoTributaria.DecimalToString(2) : string.Empty;
        public string PercentualAgregacaoSubstituicaoTributaria => _percentualAgregacaoSubstituicaoTributaria != 0 ? _percentualAgregacaoSubstituicaoTributaria.DecimalToString(2) : string.Empty;
        /// <summary>
        /// Blanks only on modality -1. A zero base still prints as a formatted zero, unlike
        /// BaseCalculoIcms.
        /// </summary>
        public string BaseCalculoSubstituicaoTributariaRecolher => _codigoModalidadeBaseCalculoSt != -1 ? _baseCalculoSubstituicaoTributariaRecolher.DecimalToString(2) : string.Empty;
        /// <summary>
        /// Like the ST base to collect, this rate and ValorIcmsSubstituicaoRecolhido depend on the
        /// modality alone and print formatted zeros when the amount is 0.
        /// </summary>
        public string AliquotaSubstituicaoTributaria => _codigoModalidadeBaseCalculoSt != -1 ? _aliquotaSubstituicaoTributaria.DecimalToString(2) : string.Empty;
        public decimal CreditoOrigem { get; protected set; }
        public string ValorIcmsSubstituicaoRecolhido => _codigoModalidadeBaseCalculoSt != -1 ? _valorIcmsSubstituicaoRecolhido.DecimalToString(2) : string.Empty;
        public decimal ValorCustoAquisicaoAntecipado { get; protected set; }
        public decimal PercentualAgregacaoAntecipado { get; protected set; }
        public decimal AliquotaInternaAntecipado { get; protected set; }
        public decimal CreditoOrigemAntecipado { get; protected set; }
        public decimal AntecipadoRecolhido { get; protected set; }
        /// <summary>
        /// Blank on zero and otherwise two decimals, as are the origin and internal differential
        /// rates that follow. None of the three checks the modality.
        /// </summary>
        public string BaseCalculoIcmsDiferencialAliquotas => _baseCalculoIcmsDiferencialAliquotas != 0 ? _baseCalculoIcmsDiferencialAliquotas.DecimalToString(2) : string.Empty;
        public string AliquotaOrigemDiferencial => _aliquotaOrigemDiferencial != 0 ? _aliquotaOrigemDiferencial.DecimalToString(2) : string.Empty;
        public string AliquotaInternaDiferencial => _aliquotaInternaDiferencial != 0 ? _aliquotaInternaDiferencial.DecimalToString(2) : string.Empty;
        /// <summary>
        /// Derives the IPI taxation type from the IPI CST string through
        /// HelperTributacoes.ObterTributacaoIpi.
        /// </summary>
        public string TipoTributacaoIpi => HelperTributacoes.ObterTributacaoIpi(CstIpi);
        /// <summary>
        /// Uses the invariant-culture 0.00 pattern, so 12.5 prints as 12.50 with a dot whatever the
        /// machine culture. It is blank when HelperObject.IsNull treats CstIpi as null, and the IPI
        /// rate and value below follow the same rule.
        /// </summary>
        public string BaseCalculoIpi => !HelperObject.IsNull(CstIpi) ? _baseCalculoIpi.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
        public string AliquotaIpi => !HelperObject.IsNull(CstIpi) ? _aliquotaIpi.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
        public string ValorIpiContribuinteIpi => !HelperObject.IsNull(CstIpi) ? _valorIpiContribuinteIpi.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
        public string CstIpi { get; protected set; }
        /// <summary>
        /// Gives two-digit text only when the regime generates PIS and COFINS, otherwise null. With
        /// the standard 00 format string, CST 1 becomes 01 and 50 stays 50.
        /// </summary>
        public string CstCofins => _geraPisCofins ? _cstCofins.ToString("00") : null;
        public string CstPis => _geraPisCofins ? _cstPis.ToString("00") : null;
        /// <summary>
        /// CST 49 forces a zero base whatever was set, and any other CST passes the stored base
        /// through. Unlike CstCofins, this getter does not depend on the regime.
        /// </summary>
        public decimal BaseCalculoCofins => _cstCofins != 49 ? _baseCalculoCofins : 0;
        /// <summary>
        /// Same rule for PIS, checking the PIS CST against 49.
        /// </summary>
        public decimal BaseCalculoPis => _cstPis != 49 ? _baseCalculoPis : 0;
        public decimal ValorFrete { get; protected set; }
        public decimal ValorSeguro { get; protected set; }
        public decimal ValorDesconto { get; protected set; }
        public decimal ValorTotal { get; protected set; }
        /// <summary>
        /// Goes through CstCofins, so it is null whenever the regime does not generate PIS and
        /// COFINS. Otherwise HelperNaturezaReceita maps the stored nature code together with the
        /// raw COFINS CST into the text written to the file.
        /// </summary>
        public string NaturezaReceitaCofins => string.IsNullOrEmpty(CstCofins) ? null : HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaCofins, _cstCofins);
        /// <summary>
        /// PIS counterpart, gated by CstPis and mapped with the raw PIS CST.
        /// </summary>
        public string NaturezaReceitaPis => string.IsNullOrEmpty(CstPis) ? null : HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaPis, _cstPis);
        public string IndicadorEspecialProdepe { get; protected set; }
        public string CodigoApuracaoProdepe { get; protected set; }
        /// <summary>
        /// This getter and Csosn mirror Csta and Cstb: they print only under Simples Nacional. The
        /// CSOSN goes through ToStringLeftZero with 3 for its 3-wide slot.
        /// </summary>
        public string CodigoSituacaoTributariaCsosn => _simplesNacional ? _codigoSituacaoTributariaCsosn.ToString() : string.Empty;
        public string Csosn => _simplesNacional ? _csosn.ToStringLeftZero(3) : string.Empty;
        /// <summary>
        /// Calculation type is 2 when specific rates are on and 1 otherwise. It prints even when
        /// the regime leaves the other PIS and COFINS columns null.
        /// </summary>
        public string TipoCalculoCofins => _geraAliquotasEspecificas ? "2" : "1";
        /// <summary>
        /// Null when the regime does not generate PIS and COFINS, when the COFINS CST is 3, 4, 6 or
        /// 73, or when specific rates are on. Example: Lucro Real, CST 1, rate 7.6 and specific
        /// rates off give 7.6 through FormatarNumerico(2). The same item with CST 73 gives null.
        /// </summary>
        public string AliquotaCofinsPercentual => !_geraPisCofins || _cstCofins.In(3, 4, 6, 73) || _geraAliquotasEspecificas ? null : _aliquotaCofinsPercentual.FormatarNumerico(2);
        /// <summary>
        /// Prints only when all three hold: the regime generates PIS and COFINS, specific rates are
        /// off, and the CST is in the listed set. Any other combination gives null. CST 3 sits in
        /// this list and in the percentage exclusion list, so for CST 3 the reais rate is printed
        /// and the percentage is not.
        /// </summary>
        public string AliquotaCofinsReais => !_geraPisCofins || _geraAliquotasEspecificas || !_cstCofins.In(3, 5, 50, 51, 52, 53, 54, 55, 56, 60, 61, 62, 63, 64, 65, 66, 67, 75) ? null : _aliquotaCofinsReais.FormatarNumerico(2);
        /// <summary>
        /// Null in the regime and specific-rate cases and for CSTs 4, 6 and 73. CST 3 still prints
        /// a value.
        /// </summary>
        public string ValorCofins => !_geraPisCofins || _geraAliquotasEspecificas || _cstCofins.In(4, 6, 73) ? null : _valorCofins.FormatarNumerico(2);
        /// <summary>
        /// Driven by the same flag as TipoCalculoCofins, so the two type columns always match.
        /// </summary>
        public string TipoCalculoPis => _geraAliquotasEspecificas ? "2" : "1";
        public string AliquotaPisPercentual => !_geraPisCofins || _cstCofins.In(3, 4, 6, 73) || _geraAliquotasEspecificas ? null : _aliquotaPisPercentual.FormatarNumerico(2);
        /// <summary>
        /// This getter and ValorPis are the PIS counterparts of the COFINS reais and value getters.
        /// They read the PIS CST against the same lists.
        /// </summary>
        public string AliquotaPisReais => !_geraPisCofins || _geraAliquotasEspecificas || !_cstPis.In(3, 5, 50, 51, 52, 53, 54, 55, 56, 60, 61, 62, 63, 64, 65, 66, 67, 75) ? null : _aliquotaPisReais.FormatarNumerico(2);
        public string ValorPis => !_geraPisCofins || _geraAliquotasEspecificas || _cstPis.In(4, 6, 73) ? null : _valorPis.FormatarNumerico(2);
        public string CodigoAjusteFiscal { get; protected set; }
        public string PedidoCompra { get; protected set; }
        /// <summary>
        /// Turns a null or empty item number into an empty string, and any other value passes
        /// through unchanged.
        /// </summary>
        public string ItemPedidoCompra => !string.IsNullOrEmpty(_itemPedidoCompra) ? _itemPedidoCompra : string.Empty;
        public decimal OutrasDespesas { get; protected set; }
        public string CodigoContabil { get; protected set; }
        public int ItemNaoCompoeValorTotal { get; protected set; }
        public string NaturezaContribuicaoEstornoCofins { get; protected set; }
        public string NaturezaContribuicaoEstornoPis { get; protected set; }
        public string NaturezaCreditoEstornoCofins { get; protected set; }
        public string NaturezaCreditoEstornoPis { get; protected set; }
        /// <summary>
        /// Printed only for outgoing items whose Csta text is 3, 5 or 8. Under Simples Nacional
        /// Csta is empty, so the FCI is null there whatever was set.
        /// </summary>
        public string Fci => _saida && Csta.In("3", "5", "8") ? _fci : null;
        /// <summary>
        /// For incoming items prints S when the petroleum flag is set and N otherwise. Outgoing
        /// items get an empty string.
        /// </summary>
        public string ItemDerivadoPetroleo => !_saida ? !_itemDerivadoPetroleo ? "N" : "S" : string.Empty;
        public string Recopi { get; protected set; }
        public decimal PercentualIpiDevolvido { get; protected set; }
        public string MotivoDevolucaoIpi { get; protected set; }
        public string IndicadorEspecialIncentivo { get; protected set; }
        public decimal ValorIcmsDesonerado { get; protected set; }
        public string MotivoDesoneracaoIcms { get; protected set; }
        public decimal BaseCalculoDiferencialAliquotas { get; protected set; }
        /// <summary>
        /// FECOP differential rate, blank on zero and otherwise two decimals.
        /// </summary>
        public string AliquotaFecopDiferencialAliquotas => _aliquotaFecopDiferencialAliquotas != 0 ? _aliquotaFecopDiferencialAliquotas.DecimalToString(2) : string.Empty;
        public decimal AliquotaOrigemDiferencialAliquotas { get; protected set; }
        public decimal AliquotaDestinoDiferencialAliquotas { get; protected set; }
        /// <summary>
        /// Set only by ComCalculaFecopDecreto29560De08 and written through FormatarBoleano.
        /// </summary>
        public bool CalculaFecopDecreto29560De08 { get; protected set; }
        /// <summary>
        /// Integer rate printed as plain text when non-zero, so 12 becomes 12, and empty when 0.
        /// </summary>
        public string AliquotaSubstituicaoDecreto29560De08 => _aliquotaSubstituicaoDecreto29560De08 != 0 ? _aliquotaSubstituicaoDecreto29560De08.ToString() : string.Empty;
        public decimal ExclusaoBaseCalculoPisCofins { get; protected set; }
        /// <summary>
        /// Blank on zero and otherwise two decimals, like the other optional rates.
        /// </summary>
        public string AliquotaCredito => _aliquotaCredito != 0 ? _aliquotaCredito.DecimalToString(2) : string.Empty;
        /// <summary>
        /// The six child collections are carried through each Build copy but are not part of the
        /// text ObterLinha returns.
        /// </summary>
        public IEnumerable<Cnm> Cnm { get; protected set; }
        public IEnumerable<Itm> Itm { get; protected set; }
        public IEnumerable<Dip> Dip { get; protected set; }
        public IEnumerable<Aip> Aip { get; protected set; }
        public IEnumerable<Cei> Cei { get; protected set; }
        public IEnumerable<Cvn> Cvn { get; protected set; }

        /// <summary>
        /// Concatenates the formatted fields with no separator added between calls, in a fixed
        /// column order. Moving, adding or removing one call shifts every later column. Nothing
        /// here validates state, so whatever the Com calls left, null strings included, goes
        /// straight to the Formatos helpers.
        /// </summary>
        public string ObterLinha()
        {
            // Values that may be blank already arrive as strings from the getters above, so they
            // go through FormatarAlfanumerico and can come out empty. Amounts that always print
            // stay decimal and go through FormatarNumerico.
            return Tipo + Formatos.FormatarInteiro(Produto)
                                               + Formatos.FormatarInteiro(Cfop)
                                               + Formatos.FormatarAlfanumerico(CfopTransferencia, 4)
                                               + Formatos.FormatarAlfanumerico(Csta, 1)
                                               + Formatos.FormatarAlfanumerico(Cstb, 2)
                                               + Formatos.FormatarAlfanumerico(UnidadeMedida, 6)
                                               + Formatos.FormatarNumerico(Quantidade, 2)
                                               + Formatos.FormatarNumerico(ValorBruto, 2)
                                               + Formatos.FormatarNumerico(ValorIpiNaoContribuinteIpi, 2)
                                               + Formatos.FormatarAlfanumerico(TributacaoIcms, 1)
                                               + Formatos.FormatarAlfanumerico(BaseCalculoIcms, 15)
                                               + Formatos.FormatarNumerico(AliquotaIcms, 2)
                                               + Formatos.FormatarAlfanumerico(BaseCalculoSubstituicaoTributariaRetida, 15)
                                               + Formatos.FormatarNumerico(IcmsSubstituicao, 15)
                                               + Formatos.FormatarInteiro(TipoRecolhimento)
                                               + Formatos.FormatarAlfanumerico(TipoSubstituicao, 1)
                                               + Formatos.FormatarAlfanumerico(CustoAquisicaoSubstituicaoTributaria, 15)
                                               + Formatos.FormatarAlfanumerico(PercentualAgregacaoSubstituicaoTributaria, 5)
                                               + Formatos.FormatarAlfanumerico(BaseCalculoSubstituicaoTributariaRecolher, 15)
                                               + Formatos.FormatarAlfanumerico(AliquotaSubstituicaoTributaria, 5)
                                               + Formatos.FormatarNumerico(CreditoOrigem, 2)
                                               + Formatos.FormatarAlfanumerico(ValorIcmsSubstituicaoRecolhido, 15)
                                               + Formatos.FormatarNumerico(ValorCustoAquisicaoAntecipado, 2)
                                               + Formatos.FormatarNumerico(PercentualAgregacaoAntecipado, 2)
                                               + Formatos.FormatarNumerico(AliquotaInternaAntecipado, 2)
                                               + Formatos.FormatarNumerico(CreditoOrigemAntecipado, 2)
                                               + Formatos.FormatarNumerico(AntecipadoRecolhido, 2)
                                               + Formatos.FormatarAlfanumerico(BaseCalculoIcmsDiferencialAliquotas, 15)
                                               + Formatos.FormatarAlfanumerico(AliquotaOrigemDiferencial, 5)
                                               + Formatos.FormatarAlfanumerico(AliquotaInternaDiferencial, 5)
                                               + Formatos.FormatarAlfanumerico(TipoTributacaoIpi, 1)
                                               + Formatos.FormatarAlfanumerico(BaseCalculoIpi, 15)
                                               + Formatos.FormatarAlfanumerico(AliquotaIpi, 5)
                                               + Formatos.FormatarAlfanumerico(ValorIpiContribuinteIpi, 15)
                                               + Formatos.FormatarAlfanumerico(CstIpi, 2)
                                               + Formatos.FormatarAlfanumerico(CstCofins, 2)
                                               + Formatos.FormatarAlfanumerico(CstPis, 2)
                                               + Formatos.FormatarNumerico(BaseCalculoCofins, 2)
                                               + Formatos.FormatarNumerico(BaseCalculoPis, 2)
                                               + Formatos.FormatarNumerico(ValorFrete, 2)
                                               + Formatos.FormatarNumerico(ValorSeguro, 2)
                                               + Formatos.FormatarNumerico(ValorDesconto, 2)
                                               + Formatos.FormatarNumerico(ValorTotal, 2)
                                               + Formatos.FormatarAlfanumerico(NaturezaReceitaCofins, 3)
                                               + Formatos.FormatarAlfanumerico(NaturezaReceitaPis, 3)
                                               + Formatos.FormatarAlfanumerico(IndicadorEspecialProdepe, 2)
                                               + Formatos.FormatarAlfanumerico(CodigoApuracaoProdepe, 2)
                                               + Formatos.FormatarAlfanumerico(CodigoSituacaoTributariaCsosn, 1)
                                               + Formatos.FormatarAlfanumerico(Csosn, 3)
                                               + Formatos.FormatarAlfanumerico(TipoCalculoCofins, 1)
                                               + Formatos.FormatarAlfanumerico(AliquotaCofinsPercentual, 5)
                                               + Formatos.FormatarAlfanumerico(AliquotaCofinsReais, 5)
                                               + Formatos.FormatarAlfanumerico(ValorCofins, 15)
                                               + Formatos.FormatarAlfanumerico(TipoCalculoPis, 1)
                                               + Formatos.FormatarAlfanumerico(AliquotaPisPercentual, 5)
                                               + Formatos.FormatarAlfanumerico(AliquotaPisReais, 5)
                                               + Formatos.FormatarAlfanumerico(ValorPis, 15)
                                               + Formatos.FormatarAlfanumerico(CodigoAjusteFiscal, 8)
                                               + Formatos.FormatarAlfanumerico(PedidoCompra, 15)
                                               + Formatos.FormatarAlfanumerico(ItemPedidoCompra, 6)
                                               + Formatos.FormatarNumerico(OutrasDespesas, 2)
                                               + Formatos.FormatarAlfanumerico(CodigoContabil, 15)
                                               + Formatos.FormatarInteiro(ItemNaoCompoeValorTotal)
                                               + Formatos.FormatarAlfanumerico(NaturezaContribuicaoEstornoCofins, 2)
                                               + Formatos.FormatarAlfanumerico(NaturezaContribuicaoEstornoPis, 2)
                                               + Formatos.FormatarAlfanumerico(NaturezaCreditoEstornoCofins, 3)
                                               + Formatos.FormatarAlfanumerico(NaturezaCreditoEstornoPis, 3)
                                               + Formatos.FormatarAlfanumerico(Fci, 36)
                                               + Formatos.FormatarAlfanumerico(ItemDerivadoPetroleo, 1)
                                               + Formatos.FormatarAlfanumerico(Recopi, 20)
                                               + Formatos.FormatarNumerico(PercentualIpiDevolvido, 2)
                                               + Formatos.FormatarAlfanumerico(MotivoDevolucaoIpi, 0)
                                               + Formatos.FormatarAlfanumerico(IndicadorEspecialIncentivo, 1)
                                               + Formatos.FormatarNumerico(ValorIcmsDesonerado, 2)
                                               + Formatos.FormatarAlfanumerico(MotivoDesoneracaoIcms, 1)
                                               + Formatos.FormatarNumerico(BaseCalculoDiferencialAliquotas, 2)
                                               + Formatos.FormatarAlfanumerico(AliquotaFecopDiferencialAliquotas, 5)
                                               + Formatos.FormatarNumerico(AliquotaOrigemDiferencialAliquotas, 2)
                                               + Formatos.FormatarNumerico(AliquotaDestinoDiferencialAliquotas, 2)
                                               + Formatos.FormatarBoleano(CalculaFecopDecreto29560De08)
                                               + Formatos.FormatarAlfanumerico(AliquotaSubstituicaoDecreto29560De08, 1)
                                               + Formatos.FormatarNumerico(ExclusaoBaseCalculoPisCofins, 2)
                                               + Formatos.FormatarAlfanumerico(AliquotaCredito, 5);
        }



        /// <summary>
        /// Copies the whole current state into a new Pnm through the positional constructor. The
        /// Com methods call it after changing this instance, so both the receiver and the returned
        /// copy hold the new value.
        /// </summary>
        protected Pnm Build()
        {
            // Private fields are passed wherever a getter transforms its value, so the copy keeps
            // raw inputs. For example _csta is passed rather than Csta, which would be empty under
            // Simples Nacional, and _cstCofins rather than the regime-gated CstCofins.
            return new Pnm(_simplesNacional, _saida, Produto, Cfop, CfopTransferencia, _csta, _cstb, UnidadeMedida, Quantidade, ValorBruto, ValorIpiNaoContribuinteIpi, _baseCalculoIcms, AliquotaIcms, _baseCalculoSubstituicaoTributariaRetida, IcmsSubstituicao, TipoRecolhimento, _codigoModalidadeBaseCalculoSt, _custoAquisicaoSubstituicaoTributaria, _percentualAgregacaoSubstituicaoTributaria, _baseCalculoSubstituicaoTributariaRecolher, _aliquotaSubstituicaoTributaria, CreditoOrigem, _valorIcmsSubstituicaoRecolhido, ValorCustoAquisicaoAntecipado, PercentualAgregacaoAntecipado, AliquotaInternaAntecipado, CreditoOrigemAntecipado, AntecipadoRecolhido, _baseCalculoIcmsDiferencialAliquotas, _aliquotaOrigemDiferencial, _aliquotaInternaDiferencial, _baseCalculoIpi, _aliquotaIpi, _valorIpiContribuinteIpi, CstIpi, _cstCofins, _cstPis, _baseCalculoCofins, _baseCalculoPis, ValorFrete, ValorSeguro, ValorDesconto, ValorTotal, _naturezaReceitaCofins, _naturezaReceitaPis, IndicadorEspecialProdepe, CodigoApuracaoProdepe, _codigoSituacaoTributariaCsosn, _csosn, _aliquotaCofinsPercentual, _aliquotaCofinsReais, _valorCofins, _aliquotaPisPercentual, _aliquotaPisReais, _valorPis,CodigoAjusteFiscal, PedidoCompra, _itemPedidoCompra, OutrasDespesas, CodigoContabil, ItemNaoCompoeValorTotal, NaturezaContribuicaoEstornoCofins, NaturezaContribuicaoEstornoPis, NaturezaCreditoEstornoCofins, NaturezaCreditoEstornoPis, _fci, _itemDerivadoPetroleo, Recopi, PercentualIpiDevolvido, MotivoDevolucaoIpi, IndicadorEspecialIncentivo, ValorIcmsDesonerado, MotivoDesoneracaoIcms, BaseCalculoDiferencialAliquotas, _aliquotaFecopDiferencialAliquotas, AliquotaOrigemDiferencialAliquotas, AliquotaDestinoDiferencialAliquotas, _aliquotaSubstituicaoDecreto29560De08, ExclusaoBaseCalculoPisCofins, _aliquotaCredito, Cnm, Itm, Dip, Aip, Cei, Cvn, _regimeTributario, _geraAliquotasEspecificas);
        }
        /// <summary>
        /// Entry point of the builder chain. It returns an instance with every field at its
        /// default, so any value no Com call sets prints from zero, false or null.
        /// </summary>
        public static Pnm Criar()
        {
            return new Pnm();
        }
        /// <summary>
        /// This flag changes several columns at once: CSTA, CSTB, the ICMS taxation lookup, both
        /// CSOSN columns and, through Csta, the FCI.
        /// </summary>
        public Pnm ComSimplesNacional(bool simplesNacional)
        {
            _simplesNacional = simplesNacional;
            return Build();
        }
        /// <summary>
        /// Affects only Fci and ItemDerivadoPetroleo, both of which read the flag when the line is
        /// produced.
        /// </summary>
        public Pnm ComSaida(bool saida)
        {
            _saida = saida;
            return Build();
        }
        /// <summary>
        /// Like the other setters, it assigns on this instance and returns a new copy from Build.
        /// The chain continues on the copy, while the original also keeps the assignment.
        /// </summary>
        public Pnm ComProduto(int produto)
        {
            Produto = produto;
            return Build();
        }

        public Pnm ComCfop(int cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Pnm ComCfopTransferencia(string cfoptransferencia)
        {
            CfopTransferencia = cfoptransferencia;
            return Build();
        }

        /// <summary>
        /// Stored even under Simples Nacional, where the Csta getter hides it. Build copies the raw
        /// value, so turning Simples Nacional off later brings it back.
        /// </summary>
        public Pnm ComCsta(int csta)
        {
            _csta = csta;
            return Build();
        }

        public Pnm ComCstb(int cstb)
        {
            _cstb = cstb;
            return Build();
        }

        public Pnm ComUnidadeMedida(string unidademedida)
        {
            UnidadeMedida = unidademedida;
            return Build();
        }

        public Pnm ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Pnm ComValorBruto(decimal valorbruto)
        {
            ValorBruto = valorbruto;
            return Build();
        }

        public Pnm ComValorIpiNaoContribuinteIpi(decimal valoripinaocontribuinteipi)
        {
            ValorIpiNaoContribuinteIpi = valoripinaocontribuinteipi;
            return Build();
        }

        public Pnm ComBaseCalculoIcms(decimal basecalculoicms)
        {
            _baseCalculoIcms = basecalculoicms;
            return Build();
        }

        public Pnm ComAliquotaIcms(decimal aliquotaicms)
        {
            AliquotaIcms = aliquotaicms;
            return Build();
        }

        public Pnm ComBaseCalculoSubstituicaoTributariaRetida(decimal basecalculosubstituicaotributariaretida)
        {
            _baseCalculoSubstituicaoTributariaRetida = basecalculosubstituicaotributariaretida;
            return Build();
        }

        public Pnm ComIcmsSubstituicao(decimal icmssubstituicao)
        {
            IcmsSubstituicao = icmssubstituicao;
            return Build();
        }

        public Pnm ComTipoRecolhimento(int tiporecolhimento)
        {
            TipoRecolhimento = tiporecolhimento;
            return Build();
        }

        public Pnm ComCustoAquisicaoSubstituicaoTributaria(decimal custoaquisicaosubstituicaotributaria)
        {
            _custoAquisicaoSubstituicaoTributaria = custoaquisicaosubstituicaotributaria;
            return Build();
        }

        public Pnm ComPercentualAgregacaoSubstituicaoTributaria(decimal percentualagregacaosubstituicaotributaria)
        {
            _percentualAgregacaoSubstituicaoTributaria = percentualagregacaosubstituicaotributaria;
            return Build();
        }

        public Pnm ComBaseCalculoSubstituicaoTributariaRecolher(decimal basecalculosubstituicaotributariarecolher)
        {
            _baseCalculoSubstituicaoTributariaRecolher = basecalculosubstituicaotributariarecolher;
            return Build();
        }

        public Pnm ComAliquotaSubstituicaoTributaria(decimal aliquotasubstituicaotributaria)
        {
            _aliquotaSubstituicaoTributaria = aliquotasubstituicaotributaria;
            return Build();
        }

        public Pnm ComCreditoOrigem(decimal creditoorigem)
        {
            CreditoOrigem = creditoorigem;
            return Build();
        }

        public Pnm ComValorIcmsSubstituicaoRecolhido(decimal valoricmssubstituicaorecolhido)
        {
            _valorIcmsSubstituicaoRecolhido = valoricmssubstituicaorecolhido;
            return Build();
        }

        /// <summary>
        /// Returns this instead of a Build copy, so the chain continues on the same object. The
        /// value still reaches later copies because Build reads ValorCustoAquisicaoAntecipado.
        /// </summary>
        public Pnm ComValorCustoAquisicaoAntecipado(decimal valorCustoAquisicaoAntecipado)
        {
            ValorCustoAquisicaoAntecipado = valorCustoAquisicaoAntecipado;
            return this;
        }

        public Pnm ComPercentualAgregacaoAntecipado(decimal percentualagregacaoantecipado)
        {
            PercentualAgregacaoAntecipado = percentualagregacaoantecipado;
            return Build();
        }

        public Pnm ComAliquotaInternaAntecipado(decimal aliquotainternaantecipado)
        {
            AliquotaInternaAntecipado = aliquotainternaantecipado;
            return Build();
        }

        public Pnm ComCreditoOrigemAntecipado(decimal creditoorigemantecipado)
        {
            CreditoOrigemAntecipado = creditoorigemantecipado;
            return Build();
        }

        public Pnm ComAntecipadoRecolhido(decimal antecipadorecolhido)
        {
            AntecipadoRecolhido = antecipadorecolhido;
            return Build();
        }

        /// <summary>
        /// Sets the public BaseCalculoDiferencialAliquotas, which prints as a plain decimal. The
        /// blankable ICMS differential base has its own setter,
        /// ComBaseCalculoIcmsDiferencialAliquotas.
        /// </summary>
        public Pnm ComBaseCalculoDiferencialAliquotas(decimal basecalculodiferencialaliquota)
        {
            BaseCalculoDiferencialAliquotas = basecalculodiferencialaliquota;
            return Build();
        }

        public Pnm ComAliquotaOrigemDiferencial(decimal aliquotaorigemdiferencial)
        {
            _aliquotaOrigemDiferencial = aliquotaorigemdiferencial;
            return Build();
        }

        public Pnm ComAliquotaInternaDiferencial(decimal aliquotainternadiferencial)
        {
            _aliquotaInternaDiferencial = aliquotainternadiferencial;
            return Build();
        }

        public Pnm ComBaseCalculoIpi(decimal basecalculoipi)
        {
            _baseCalculoIpi = basecalculoipi;
            return Build();
        }

        public Pnm ComAliquotaIpi(decimal aliquotaipi)
        {
            _aliquotaIpi = aliquotaipi;
            return Build();
        }

        public Pnm ComValorIpiContribuinteIpi(decimal valoripicontribuinteipi)
        {
            _valorIpiContribuinteIpi = valoripicontribuinteipi;
            return Build();
        }

        /// <summary>
        /// The IPI CST drives TipoTributacaoIpi and gates the IPI base, rate and value getters. A
        /// CST that HelperObject.IsNull treats as null blanks those three columns.
        /// </summary>
        public Pnm ComCstIpi(string cstipi)
        {
            CstIpi = cstipi;
            return Build();
        }

        /// <summary>
        /// The raw number, not the padded text, is compared with 49 and with the rate lists, so it
        /// decides which COFINS columns appear.
        /// </summary>
        public Pnm ComCstCofins(int cstcofins)
        {
            _cstCofins = cstcofins;
            return Build();
        }

        public Pnm ComCstPis(int cstpis)
        {
            _cstPis = cstpis;
            return Build();
        }

        /// <summary>
        /// The stored base is kept even for CST 49. BaseCalculoCofins substitutes zero only when
        /// read, so changing the CST later restores the base.
        /// </summary>
        public Pnm ComBaseCalculoCofins(decimal basecalculocofins)
        {
            _baseCalculoCofins = basecalculocofins;
            return Build();
        }

        public Pnm ComBaseCalculoPis(decimal basecalculopis)
        {
            _baseCalculoPis = basecalculopis;
            return Build();
        }

        public Pnm ComValorFrete(decimal valorfrete)
        {
            ValorFrete = valorfrete;
            return Build();
        }

        public Pnm ComValorSeguro(decimal valorseguro)
        {
            ValorSeguro = valorseguro;
            return Build();
        }

        public Pnm ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }

        public Pnm ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        /// <summary>
        /// Stored raw and translated only when read, together with the COFINS CST. It drops out
        /// when the regime yields no CST.
        /// </summary>
        public Pnm ComNaturezaReceitaCofins(int naturezareceitacofins)
        {
            _naturezaReceitaCofins = naturezareceitacofins;
            return Build();
        }

        public Pnm ComNaturezaReceitaPis(int naturezareceitapis)
        {
            _naturezaReceitaPis = naturezareceitapis;
            return Build();
        }

        public Pnm ComIndicadorEspecialProdepe(string indicadorespecialprodepe)
        {
            IndicadorEspecialProdepe = indicadorespecialprodepe;
            return Build();
        }

        public Pnm ComCodigoApuracaoProdepe(string codigoapuracaoprodepe)
        {
            CodigoApuracaoProdepe = codigoapuracaoprodepe;
            return Build();
        }

        /// <summary>
        /// Both CSOSN values print only when the Simples Nacional flag is true at output time. The
        /// getters read the flag lazily, so the two calls can come in either order.
        /// </summary>
        public Pnm ComCodigoSituacaoTributariaCsosn(int codigosituacaotributariacsosn)
        {
            _codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
            return Build();
        }

        public Pnm ComCsosn(int csosn)
        {
            _csosn = csosn;
            return Build();
        }

        public Pnm ComAliquotaCofinsPercentual(decimal aliquotacofinspercentual)
        {
            _aliquotaCofinsPercentual = aliquotacofinspercentual;
            return Build();
        }

        public Pnm ComAliquotaCofinsReais(decimal aliquotacofinsreais)
        {
            _aliquotaCofinsReais = aliquotacofinsreais;
            return Build();
        }

        public Pnm ComValorCofins(decimal valorcofins)
        {
            _valorCofins = valorcofins;
            return Build();
        }

        public Pnm ComAliquotaPisPercentual(decimal aliquotapispercentual)
        {
            _aliquotaPisPercentual = aliquotapispercentual;
            return Build();
        }

        public Pnm ComAliquotaPisReais(decimal aliquotapisreais)
        {
            _aliquotaPisReais = aliquotapisreais;
            return Build();
        }

        public Pnm ComValorPis(decimal valorpis)
        {
            _valorPis = valorpis;
            return Build();
        }

        public Pnm ComCodigoAjusteFiscal(string codigoajustefiscal)
        {
            CodigoAjusteFiscal = codigoajustefiscal;
            return Build();
        }

        public Pnm ComPedidoCompra(string pedidocompra)
        {
            PedidoCompra = pedidocompra;
            return Build();
        }

        public Pnm ComItemPedidoCompra(string itempedidocompra)
        {
            _itemPedidoCompra = itempedidocompra;
            return Build();
        }

        public Pnm ComOutrasDespesas(decimal outrasdespesas)
        {
            OutrasDespesas = outrasdespesas;
            return Build();
        }

        public Pnm ComCodigoContabil(string codigocontabil)
        {
            CodigoContabil = codigocontabil;
            return Build();
        }

        /// <summary>
        /// Converts the flag to 1 or 0 before storing, because the property is an integer written
        /// through FormatarInteiro.
        /// </summary>
        public Pnm ComItemNaoCompoeValorTotal(bool itemnaocompoevalortotal)
        {
            ItemNaoCompoeValorTotal = itemnaocompoevalortotal ? 1 : 0;
            return Build();
        }

        public Pnm ComNaturezaContribuicaoEstornoCofins(string naturezacontribuicaoestornocofins)
        {
            NaturezaContribuicaoEstornoCofins = naturezacontribuicaoestornocofins;
            return Build();
        }

        public Pnm ComNaturezaContribuicaoEstornoPis(string naturezacontribuicaoestornopis)
        {
            NaturezaContribuicaoEstornoPis = naturezacontribuicaoestornopis;
            return Build();
        }

        public Pnm ComNaturezaCreditoEstornoCofins(string naturezacreditoestornocofins)
        {
            NaturezaCreditoEstornoCofins = naturezacreditoestornocofins;
            return Build();
        }

        public Pnm ComNaturezaCreditoEstornoPis(string naturezacreditoestornopis)
        {
            NaturezaCreditoEstornoPis = naturezacreditoestornopis;
            return Build();
        }

        /// <summary>
        /// Stored raw. Whether it appears depends on saida and Csta when ObterLinha runs, not when
        /// this method is called.
        /// </summary>
        public Pnm ComFci(string fci)
        {
            _fci = fci;
            return Build();
        }

        /// <summary>
        /// Only printed for incoming items, as S or N.
        /// </summary>
        public Pnm ComItemDerivadoPetroleo(bool itemderivadopetroleo)
        {
            _itemDerivadoPetroleo = itemderivadopetroleo;
            return Build();
        }

        public Pnm ComRecopi(string recopi)
        {
            Recopi = recopi;
            return Build();
        }

        public Pnm ComPercentualIpiDevolvido(decimal percentualipidevolvido)
        {
            PercentualIpiDevolvido = percentualipidevolvido;
            return Build();
        }

        public Pnm ComMotivoDevolucaoIpi(string motivodevolucaoipi)
        {
            MotivoDevolucaoIpi = motivodevolucaoipi;
            return Build();
        }

        public Pnm ComIndicadorEspecialIncentivo(string indicadorespecialincentivo)
        {
            IndicadorEspecialIncentivo = indicadorespecialincentivo;
            return Build();
        }

        public Pnm ComValorIcmsDesonerado(decimal valoricmsdesonerado)
        {
            ValorIcmsDesonerado = valoricmsdesonerado;
            return Build();
        }

        /// <summary>
        /// Positive codes become their decimal text, so 9 becomes 9. Zero and negative values
        /// become an empty string, so passing 0 leaves the column blank.
        /// </summary>
        public Pnm ComMotivoDesoneracaoIcms(int motivodesoneracaoicms)
        {
            MotivoDesoneracaoIcms = motivodesoneracaoicms > 0 ? motivodesoneracaoicms.ToString() : string.Empty;
            return Build();
        }

        /// <summary>
        /// Sets the private ICMS differential base, which prints blank on zero. It is distinct from
        /// ComBaseCalculoDiferencialAliquotas.
        /// </summary>
        public Pnm ComBaseCalculoIcmsDiferencialAliquotas(decimal basecalculodiferencialaliquotas)
        {
            _baseCalculoIcmsDiferencialAliquotas = basecalculodiferencialaliquotas;
            return Build();
        }

        public Pnm ComAliquotaFecopDiferencialAliquotas(decimal aliquotafecopdiferencialaliquotas)
        {
            _aliquotaFecopDiferencialAliquotas = aliquotafecopdiferencialaliquotas;
            return Build();
        }

        public Pnm ComAliquotaOrigemDiferencialAliquotas(decimal aliquotaorigemdiferencialaliquotas)
        {
            AliquotaOrigemDiferencialAliquotas = aliquotaorigemdiferencialaliquotas;
            return Build();
        }

        public Pnm ComAliquotaDestinoDiferencialAliquotas(decimal aliquotadestinodiferencialaliquotas)
        {
            AliquotaDestinoDiferencialAliquotas = aliquotadestinodiferencialaliquotas;
            return Build();
        }

        /// <summary>
        /// Returns this rather than a Build copy, so the flag lands on the instance the caller
        /// already holds.
        /// </summary>
        public Pnm ComCalculaFecopDecreto29560De08(bool calculaFecopDecreto29560De08)
        {
            CalculaFecopDecreto29560De08 = calculaFecopDecreto29560De08;
            return this;
        }

        /// <summary>
        /// Stored as an integer and printed without decimals, empty when 0.
        /// </summary>
        public Pnm ComAliquotaSubstituicaoDecreto29560De08(int aliquotasubstituicaodecreto29560de08)
        {
            _aliquotaSubstituicaoDecreto29560De08 = aliquotasubstituicaodecreto29560de08;
            return Build();
        }

        public Pnm ComExclusaoBaseCalculoPisCofins(decimal exclusaobasecalculopiscofins)
        {
            ExclusaoBaseCalculoPisCofins = exclusaobasecalculopiscofins;
            return Build();
        }

        /// <summary>
        /// Pass -1 to blank the ICMS base, the retained ST base, the ST base to collect, the ST
        /// rate and the collected ST value. Any other value, the default 0 included, leaves them to
        /// their own zero checks.
        /// </summary>
        public Pnm ComCodigoModalidadeBaseCalculoSt(int codigoModalidadeBaseCalculoSt)
        {
            _codigoModalidadeBaseCalculoSt = codigoModalidadeBaseCalculoSt;
            return Build();
        }

        public Pnm ComAliquotaCredito(decimal aliquotacredito)
        {
            _aliquotaCredito = aliquotacredito;
            return Build();
        }

        /// <summary>
        /// Stores the sequence reference as given, with no copy or null check. Every later Build
        /// hands on that same reference, as it does for the other five collection setters.
        /// </summary>
        public Pnm ComCnm(IEnumerable<Cnm> cnm)
        {
            Cnm = cnm;
            return Build();
        }

        public Pnm ComItm(IEnumerable<Itm> itm)
        {
            Itm = itm;
            return Build();
        }

        public Pnm ComDip(IEnumerable<Dip> dip)
        {
            Dip = dip;
            return Build();
        }

        public Pnm ComAip(IEnumerable<Aip> aip)
        {
            Aip = aip;
            return Build();
        }

        public Pnm ComCei(IEnumerable<Cei> cei)
        {
            Cei = cei;
            return Build();
        }

        public Pnm ComCvn(IEnumerable<Cvn> cvn)
        {
            Cvn = cvn;
            return Build();
        }

        /// <summary>
        /// Only Lucro Real and Lucro Presumido switch on the PIS and COFINS CST, nature, rate and
        /// value columns. It can be called at any point in the chain because the check runs on
        /// read.
        /// </summary>
        public Pnm ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            _regimeTributario = regimeTributario;
            return Build();
        }

        /// <summary>
        /// True sets both calculation types to 2 and nulls every PIS and COFINS rate and value
        /// column, whatever the CST or regime.
        /// </summary>
        public Pnm ComRegimeAliquotasEspecificas(bool regimeAliquotasEspecificas)
        {
            _geraAliquotasEspecificas = regimeAliquotasEspecificas;
            return Build();
        }
    }
}
