/*
 * Builds one "0115" record, holding an item's PIS/COFINS, ICMS, IPI, ECF and tax-substitution
 * settings, and turns it into a single delimited text line through ObterLinha. Creation starts at
 * Criar, which returns an instance holding only default values. Each Com* method then sets one
 * value on the instance it is called on and calls Build, which copies every value into a new
 * instance through the full constructor. Eight inputs are kept in private fields and are used only
 * by derived S/N flags and conditional values. These are recomputed on every read, so the order of
 * Com* calls does not change the output. ObterLinha reads those derived properties, so the strings
 * they dereference must be set before it runs.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Helpers;
    using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
    using System;
    using System.Collections.Generic;
    using MelriRa.Infrastructure.Crosscutting.Enum;

    /// <summary>
    /// Declared as an IRegistro. Tipo gives the fixed record code and ObterLinha the serialized
    /// line; everything else supports those two.
    /// </summary>
    public class Registro0115 : IRegistro
    {
        /// <summary>
        /// Item type code with no getter of its own. It feeds the base-credit code through
        /// HelperBaseCredito and SubstituicaoTributariaCodigoTipoMercadoria as its decimal text.
        /// </summary>
        private int _tipoItem;
        /// <summary>
        /// Never written to the line directly. It only serves as the value that
        /// _unidadeMedidaTributavel is compared against in the three "unit differs" flags.
        /// </summary>
        private string _unidadeMedida;
        /// <summary>
        /// This is the string that gets dereferenced. The IPI flag calls Equals on it
        /// unconditionally, so it must be non-null before that flag or ObterLinha is read. The
        /// PIS/COFINS flags touch it only when their own unit-value flag is "S".
        /// </summary>
        private string _unidadeMedidaTributavel;
        /// <summary>
        /// Emitted only where a "unit differs" flag is "S"; in every other case those outputs
        /// report 0 instead of this factor.
        /// </summary>
        private decimal _unidadeMedidaTributavelFatorConversao;

        /// <summary>
        /// Both booleans surface only as derived outputs: _aliquotasDiversas becomes the ICMS S/N
        /// flag, and _pisCofinsSubstituicaoTributaria becomes the numeric 2-or-1 code for the
        /// Simples Nacional columns.
        /// </summary>
        private bool _aliquotasDiversas;
        private bool _pisCofinsSubstituicaoTributaria;

        /// <summary>
        /// The enum value is translated to a code string by SituacaoTributariaEcf; _possuiEcf is
        /// written as S/N.
        /// </summary>
        private Tributacao _tributacaoEcf;
        private bool _possuiEcf;

        /// <summary>
        /// Reached only through Criar. Every field keeps its default: null strings, zero numbers,
        /// DateTime.MinValue dates, a null Registros0116 and the enum's zero value. Reading the
        /// derived flags on such an instance before setting PisCofinsTipoContribuicao and
        /// _unidadeMedidaTributavel throws NullReferenceException.
        /// </summary>
        private Registro0115()
        {
        }

        /// <summary>
        /// The single path Build uses to copy state, assigning every parameter without any check. A
        /// new value has to be added both to this parameter list and to the argument list in Build,
        /// at the same position. Many neighbouring parameters share a type (runs of decimals and
        /// strings), so a swapped pair still compiles and silently moves values into the wrong
        /// columns.
        /// </summary>
        public Registro0115(int tipoItem, string unidadeMedida, string unidadeMedidaTributavel, decimal unidadeMedidaTributavelFatorConversao, bool aliquotasDiversas, bool pisCofinsSubstituicaoTributaria, Tributacao tributacaoEcf, bool possuiEcf, DateTime data, string descricao, string pisCofinsTipoContribuicao, int pisCofinsEntradasCst, string pisCofinsEntradasVinculoCredito, string pisCofinsEntradasCodigoRecolhimentoPis, string pisCofinsEntradasCodigoRecolhimentoCofins, decimal pisCofinsEntradasValorUnidadePis, decimal pisCofinsEntradasValorUnidadeCofins, decimal pisCofinsEntradasAliquotaPis, decimal pisCofinsEntradasAliquotaCofins, int pisCofinsSaidasCst, string pisCofinsSaidasNaturezaReceita, string pisCofinsSaidasCodigoRecolhimentoPis, string pisCofinsSaidasCodigoRecolhimentoCofins, decimal pisCofinsSaidasPercentualReducaoBaseCalculo, decimal pisCofinsSaidasAliquotaDiferenciadaPis, decimal pisCofinsSaidasAliquotaDiferenciadaCofins, decimal pisCofinsSaidasBebidasFriasAliquotaDiferenciadaPis, decimal pisCofinsSaidasBebidasFriasAliquotaDiferenciadaCofins, decimal pisCofinsSaidasValorUnidadePis, decimal pisCofinsSaidasValorUnidadeCofins, int pisCofinsTabelaMarcaGrupo, string pisCofinsMarcaGrupo, int icmsEntradasCstCsosn, int icmsSaidasCstCsosn, int icmsCodigoTabelaAliquotaIcms, decimal icmsAliquotaInterna, int ipiEntradasCst, int ipiSaidasCst, string ipiCodigoRecolhimento, decimal ipiAliquota, string ipiClasseEnquadramento, decimal ipiValorUnidadeMedida, decimal situacaoTributariaAliquotaEcf, decimal substituicaoTributariaPercentualMva, decimal substituicaoTributariaValorUnitario, string substituicaoTributariaCodigoRecolhimento, string substituicaoTributariaProdutoIncluido, DateTime substituicaoTributariaDataInicio, int substituicaoTributariaGrupo, IEnumerable<Registro0116> registros0116)
        {
            // The first eight parameters go into the private fields that the derived properties
            // read.
            _tipoItem = tipoItem;
            _unidadeMedida = unidadeMedida;
            _unidadeMedidaTributavel = unidadeMedidaTributavel;
            _unidadeMedidaTributavelFatorConversao = unidadeMedidaTributavelFatorConversao;

            _aliquotasDiversas = aliquotasDiversas;
            _pisCofinsSubstituicaoTributaria = pisCofinsSubstituicaoTributaria;

            _tributacaoEcf = tributacaoEcf;
            _possuiEcf = possuiEcf;

            // The remaining values go into properties with protected setters, which the Com*
            // methods assign before copying.
            Data = data;
            Descricao = descricao;
            PisCofinsTipoContribuicao = pisCofinsTipoContribuicao;
            PisCofinsEntradasCST = pisCofinsEntradasCst;
            PisCofinsEntradasVinculoCredito = pisCofinsEntradasVinculoCredito;
            PisCofinsEntradasCodigoRecolhimentoPis = pisCofinsEntradasCodigoRecolhimentoPis;
            PisCofinsEntradasCodigoRecolhimentoCofins = pisCofinsEntradasCodigoRecolhimentoCofins;
            PisCofinsEntradasValorUnidadePis = pisCofinsEntradasValorUnidadePis;
            PisCofinsEntradasValorUnidadeCofins = pisCofinsEntradasValorUnidadeCofins;
            PisCofinsEntradasAliquotaPis = pisCofinsEntradasAliquotaPis;
            PisCofinsEntradasAliquotaCofins = pisCofinsEntradasAliquotaCofins;
            PisCofinsSaidasCST = pisCofinsSaidasCst;
            PisCofinsSaidasNaturezaReceita = pisCofinsSaidasNaturezaReceita;
            PisCofinsSaidasCodigoRecolhimentoPis = pisCofinsSaidasCodigoRecolhimentoPis;
            PisCofinsSaidasCodigoRecolhimentoCofins = pisCofinsSaidasCodigoRecolhimentoCofins;
            PisCofinsSaidasPercentualReducaoBaseCalculo = pisCofinsSaidasPercentualReducaoBaseCalculo;
            PisCofinsSaidasAliquotaDiferenciadaPis = pisCofinsSaidasAliquotaDiferenciadaPis;
            PisCofinsSaidasAliquotaDiferenciadaCofins = pisCofinsSaidasAliquotaDiferenciadaCofins;
            PisCofinsSaidasBebidasFriasAliquotaDiferenciadaPis = pisCofinsSaidasBebidasFriasAliquotaDiferenciadaPis;
            PisCofinsSaidasBebidasFriasAliquotaDiferenciadaCofins = pisCofinsSaidasBebidasFriasAliquotaDiferenciadaCofins;
            PisCofinsSaidasValorUnidadePis = pisCofinsSaidasValorUnidadePis;
            PisCofinsSaidasValorUnidadeCofins = pisCofinsSaidasValorUnidadeCofins;
            PisCofinsTabelaMarcaGrupo = pisCofinsTabelaMarcaGrupo;
            PisCofinsMarcaGrupo = pisCofinsMarcaGrupo;
            IcmsEntradasCstCsosn = icmsEntradasCstCsosn;
            IcmsSaidasCstCsosn = icmsSaidasCstCsosn;
            IcmsCodigoTabelaAliquotaIcms = icmsCodigoTabelaAliquotaIcms;
            IcmsAliquotaInterna = icmsAliquotaInterna;
            IpiEntradasCST = ipiEntradasCst;
            IpiSaidasCST = ipiSaidasCst;
            IpiCodigoRecolhimento = ipiCodigoRecolhimento;
            IpiAliquota = ipiAliquota;
            IpiClasseEnquadramento = ipiClasseEnquadramento;
            IpiValorUnidadeMedida = ipiValorUnidadeMedida;
            SituacaoTributariaAliquotaEcf = situacaoTributariaAliquotaEcf;
            SubstituicaoTributariaPercentualMva = substituicaoTributariaPercentualMva;
            SubstituicaoTributariaValorUnitario = substituicaoTributariaValorUnitario;
            SubstituicaoTributariaCodigoRecolhimento = substituicaoTributariaCodigoRecolhimento;
            SubstituicaoTributariaProdutoIncluido = substituicaoTributariaProdutoIncluido;
            SubstituicaoTributariaDataInicio = substituicaoTributariaDataInicio;
            SubstituicaoTributariaGrupo = substituicaoTributariaGrupo;
            // Only the reference is stored; the sequence is neither enumerated nor copied here, so
            // the new instance and its source share the same Registros0116 sequence.
            Registros0116 = registros0116;
        }

        /// <summary>
        /// Returns a snapshot of the current state as a new object. It does not reset or detach
        /// this instance, which keeps whatever the calling Com* method just assigned.
        /// </summary>
        protected Registro0115 Build()
        {
            // Argument order must mirror the constructor's parameter order one-to-one, private
            // fields first and Registros0116 last.
            return new Registro0115(_tipoItem, _unidadeMedida, _unidadeMedidaTributavel, _unidadeMedidaTributavelFatorConversao, _aliquotasDiversas, _pisCofinsSubstituicaoTributaria, _tributacaoEcf, _possuiEcf, Data, Descricao, PisCofinsTipoContribuicao, PisCofinsEntradasCST, PisCofinsEntradasVinculoCredito, PisCofinsEntradasCodigoRecolhimentoPis, PisCofinsEntradasCodigoRecolhimentoCofins, PisCofinsEntradasValorUnidadePis, PisCofinsEntradasValorUnidadeCofins, PisCofinsEntradasAliquotaPis, PisCofinsEntradasAliquotaCofins, PisCofinsSaidasCST, PisCofinsSaidasNaturezaReceita, PisCofinsSaidasCodigoRecolhimentoPis, PisCofinsSaidasCodigoRecolhimentoCofins, PisCofinsSaidasPercentualReducaoBaseCalculo, PisCofinsSaidasAliquotaDiferenciadaPis, PisCofinsSaidasAliquotaDiferenciadaCofins, PisCofinsSaidasBebidasFriasAliquotaDiferenciadaPis, PisCofinsSaidasBebidasFriasAliquotaDiferenciadaCofins, PisCofinsSaidasValorUnidadePis, PisCofinsSaidasValorUnidadeCofins, PisCofinsTabelaMarcaGrupo, PisCofinsMarcaGrupo, IcmsEntradasCstCsosn, IcmsSaidasCstCsosn, IcmsCodigoTabelaAliquotaIcms, IcmsAliquotaInterna, IpiEntradasCST, IpiSaidasCST, IpiCodigoRecolhimento, IpiAliquota, IpiClasseEnquadramento, IpiValorUnidadeMedida,
                SituacaoTributariaAliquotaEcf, SubstituicaoTributariaPercentualMva, SubstituicaoTributariaValorUnitario, SubstituicaoTributariaCodigoRecolhimento, SubstituicaoTributariaProdutoIncluido, SubstituicaoTributariaDataInicio, SubstituicaoTributariaGrupo, Registros0116);
        }

        /// <summary>
        /// Constant code written as the first column of every line this class produces.
        /// </summary>
        public string Tipo => "0115";

        /// <summary>
        /// Left at DateTime.MinValue unless ComData or the full constructor supplies a value; it is
        /// still formatted into the line as a date.
        /// </summary>
        public DateTime Data { get; protected set; }

        public string Descricao { get; protected set; }

        /// <summary>
        /// Drives three flags through case-sensitive comparisons with "C" and "N". For "C", both
        /// cumulative flags are "S" and the credit flag is "N". For "N", the cumulative flags are
        /// "N" and the credit flag is "S". Any other value, such as "c", makes all three "N". A
        /// null value throws when any of them is read.
        /// </summary>
        public string PisCofinsTipoContribuicao { get; protected set; }

        /// <summary>
        /// Computed by the same test as the COFINS flag below, so the two always agree. ObterLinha
        /// still writes them as two separate columns, COFINS first.
        /// </summary>
        public string PisCofinsPisComIncidenciaCumulativa => PisCofinsTipoContribuicao.Equals("C") ? "S" : "N";

        public string PisCofinsCofinsComIncidenciaCumulativa => PisCofinsTipoContribuicao.Equals("C") ? "S" : "N";

        public int PisCofinsEntradasCST { get; protected set; }

        public string PisCofinsEntradasVinculoCredito { get; protected set; }

        /// <summary>
        /// Recomputed from _tipoItem on every read, so a later ComTipoItem changes this code
        /// without touching anything else.
        /// </summary>
        public string PisCofinsEntradasBaseCredito => HelperBaseCredito.ObterCodigoBaseCredito(_tipoItem);

        public string PisCofinsEntradasCodigoRecolhimentoPis { get; protected set; }

        public string PisCofinsEntradasCodigoRecolhimentoCofins { get; protected set; }

        /// <summary>
        /// "S" only when the contribution type is exactly "N".
        /// </summary>
        public string PisCofinsEntradasAproveitarCreditoReceitaNaoCumulativa => PisCofinsTipoContribuicao.Equals("N") ? "S" : "N";

        /// <summary>
        /// Fixed "N"; no input changes it.
        /// </summary>
        public string PisCofinsEntradasExcluirValoresBaseCalculoImportacao => "N";

        /// <summary>
        /// "S" when either entry unit value is greater than zero. For example, PIS 0.0165 with
        /// COFINS 0 gives "S"; both zero, or both negative, give "N".
        /// </summary>
        public string PisCofinsEntradasUnidadeMedida => PisCofinsEntradasValorUnidadePis > 0 || PisCofinsEntradasValorUnidadeCofins > 0 ? "S" : "N";

        /// <summary>
        /// Worked case: with the unit flag "S", tributável unit "KG" and unit "UN", the result is
        /// "S", while "UN" against "UN" gives "N". When the unit flag is "N", the &amp;&amp; stops
        /// before _unidadeMedidaTributavel is touched, so a null unit does not throw here.
        /// </summary>
        public string PisCofinsEntradasUnidadeMedidaDiferente => PisCofinsEntradasUnidadeMedida.Equals("S") && !_unidadeMedidaTributavel.Equals(_unidadeMedida) ? "S" : "N";

        /// <summary>
        /// Empty string, not null, when the units match or the unit flag is "N".
        /// </summary>
        public string PisCofinsEntradasUnidadeMedidaTributavel => PisCofinsEntradasUnidadeMedidaDiferente.Equals("S") ? _unidadeMedidaTributavel : string.Empty;

        /// <summary>
        /// Reports 0 rather than the stored factor unless the entry unit actually differs.
        /// </summary>
        public decimal PisCofinsEntradasUnidadeMedidaTributavelFatorConversao => PisCofinsEntradasUnidadeMedidaDiferente.Equals("S") ? _unidadeMedidaTributavelFatorConversao : 0;

        public decimal PisCofinsEntradasValorUnidadePis { get; protected set; }

        public decimal PisCofinsEntradasValorUnidadeCofins { get; protected set; }

        /// <summary>
        /// "S" when either entry rate is above zero; this flag is independent of the per-unit
        /// values above.
        /// </summary>
        public string PisCofinsEntradasAliquota => PisCofinsEntradasAliquotaPis > 0 || PisCofinsEntradasAliquotaCofins > 0 ? "S" : "N";

        public decimal PisCofinsEntradasAliquotaPis { get; protected set; }

        public decimal PisCofinsEntradasAliquotaCofins { get; protected set; }

        public int PisCofinsSaidasCST { get; protected set; }

        public string PisCofinsSaidasNaturezaReceita { get; protected set; }

        public string PisCofinsSaidasCodigoRecolhimentoPis { get; protected set; }

        public string PisCofinsSaidasCodigoRecolhimentoCofins { get; protected set; }

        /// <summary>
        /// Zero or negative percentages both produce "N".
        /// </summary>
        public string PisCofinsSaidasReducaoBaseCalculo => PisCofinsSaidasPercentualReducaoBaseCalculo > 0 ? "S" : "N";

        public decimal PisCofinsSaidasPercentualReducaoBaseCalculo { get; protected set; }

        /// <summary>
        /// Returns the soft-drink rate flag unchanged, so ObterLinha writes that same S/N value in
        /// two columns.
        /// </summary>
        public string PisCofinsSaidaCalcularBebidasFrias => PisCofinsSaidasAliquotaDiferenciadaBebidasFrias;

        /// <summary>
        /// "S" when either differentiated outflow rate is positive, regardless of the soft-drink
        /// rates.
        /// </summary>
        public string PisCofinsSaidasAliquotaDiferenciada => PisCofinsSaidasAliquotaDiferenciadaPis > 0 || PisCofinsSaidasAliquotaDiferenciadaCofins > 0 ? "S" : "N";

        public decimal PisCofinsSaidasAliquotaDiferenciadaPis { get; protected set; }

        public decimal PisCofinsSaidasAliquotaDiferenciadaCofins { get; protected set; }

        /// <summary>
        /// Looks only at the two soft-drink rates; setting just the PIS one to 0.5 is enough for
        /// "S".
        /// </summary>
        public string PisCofinsSaidasAliquotaDiferenciadaBebidasFrias => PisCofinsSaidasBebidasFriasAliquotaDiferenciadaPis > 0 || PisCofinsSaidasBebidasFriasAliquotaDiferenciadaCofins > 0 ? "S" : "N";

        public decimal PisCofinsSaidasBebidasFriasAliquotaDiferenciadaPis { get; protected set; }

        public decimal PisCofinsSaidasBebidasFriasAliquotaDiferenciadaCofins { get; protected set; }

        /// <summary>
        /// Mirrors the entry unit flag but reads only the outflow unit values, so entries and
        /// outflows can disagree.
        /// </summary>
        public string PisCofinsSaidasUnidadeMedida => PisCofinsSaidasValorUnidadePis > 0 || PisCofinsSaidasValorUnidadeCofins > 0 ? "S" : "N";

        /// <summary>
        /// Same short-circuit as on the entry side: the unit strings are compared only when the
        /// outflow unit flag is "S".
        /// </summary>
        public string PisCofinsSaidasUnidadeMedidaTributavelDiferente => PisCofinsSaidasUnidadeMedida.Equals("S") && !_unidadeMedidaTributavel.Equals(_unidadeMedida) ? "S" : "N";

        /// <summary>
        /// Empty when the outflow side does not flag a different unit.
        /// </summary>
        public string PisCofinsSaidasUnidadeMedidaTributavel => PisCofinsSaidasUnidadeMedidaTributavelDiferente.Equals("S") ? _unidadeMedidaTributavel : string.Empty;

        /// <summary>
        /// Zero unless the outflow unit flag and the unit mismatch both hold.
        /// </summary>
        public decimal PisCofinsSaidasUnidadeMedidaTributavelFatorConversao => PisCofinsSaidasUnidadeMedidaTributavelDiferente.Equals("S") ? _unidadeMedidaTributavelFatorConversao : 0;

        public decimal PisCofinsSaidasValorUnidadePis { get; protected set; }

        public decimal PisCofinsSaidasValorUnidadeCofins { get; protected set; }

        /// <summary>
        /// Any positive group code marks the item "S"; 0 or a negative code gives "N".
        /// </summary>
        public string PisCofinsProdutoComMarcaComercialRefri => PisCofinsTabelaMarcaGrupo > 0 ? "S" : "N";

        public int PisCofinsTabelaMarcaGrupo { get; protected set; }

        public string PisCofinsMarcaGrupo { get; protected set; }

        public int IcmsEntradasCstCsosn { get; protected set; }

        public int IcmsSaidasCstCsosn { get; protected set; }

        public int IcmsCodigoTabelaAliquotaIcms { get; protected set; }

        public decimal IcmsAliquotaInterna { get; protected set; }

        /// <summary>
        /// Direct S/N rendering of the flag set by ComAliquotasDiversas.
        /// </summary>
        public string IcmsProdutoComAliquotasDiversas => _aliquotasDiversas ? "S" : "N";

        public int IpiEntradasCST { get; protected set; }

        public int IpiSaidasCST { get; protected set; }

        public string IpiCodigoRecolhimento { get; protected set; }

        /// <summary>
        /// Fixed empty string, written as an empty column.
        /// </summary>
        public string IpiPeriodicidade => "";

        public decimal IpiAliquota { get; protected set; }

        /// <summary>
        /// "S" only when the per-unit IPI value is positive.
        /// </summary>
        public string IpiPorUnidadeMedida => IpiValorUnidadeMedida > 0 ? "S" : "N";

        /// <summary>
        /// Unlike the PIS/COFINS flags, this one is not gated by a unit-value flag, so it is "S"
        /// whenever the two units differ. The ordinal comparison means "UN" against "un" gives "S".
        /// A null _unidadeMedida with a non-null tributável unit also gives "S", because
        /// Equals(null) is false.
        /// </summary>
        public string IpiUnidadeMedidaTributavelDiferente => _unidadeMedidaTributavel.Equals(_unidadeMedida) ? "N" : "S";

        /// <summary>
        /// Empty when the IPI flag is "N", so matching units never print a tributável unit.
        /// </summary>
        public string IpiUnidadeMedidaTributavel => IpiUnidadeMedidaTributavelDiferente.Equals("S") ? _unidadeMedidaTributavel : string.Empty;

        /// <summary>
        /// Zero when the IPI flag is "N", even if a factor was stored.
        /// </summary>
        public decimal IpiUnidadeMedidaTributavelFatorConversao => IpiUnidadeMedidaTributavelDiferente.Equals("S") ? _unidadeMedidaTributavelFatorConversao : 0;

        public string IpiClasseEnquadramento { get; protected set; }

        public decimal IpiValorUnidadeMedida { get; protected set; }

        /// <summary>
        /// Threshold on the outflow ICMS code: 102 gives "S", while 100 and 60 give "N".
        /// </summary>
        public string SimplesNacionalIncidenciaPisCofins => IcmsSaidasCstCsosn > 100 ? "S" : "N";

        /// <summary>
        /// Numeric 2 when ComPisCofinsSubstituicaoTributaria(true) was set, otherwise 1, including
        /// on an instance fresh from Criar.
        /// </summary>
        public int SimplesNacionalIncidenciaPisCofinsTributacao => _pisCofinsSubstituicaoTributaria ? 2 : 1;

        /// <summary>
        /// S/N rendering of the flag set by ComPossuiEcf.
        /// </summary>
        public string SituacaoTributariaPossuiEcf => _possuiEcf ? "S" : "N";

        /// <summary>
        /// Collapses the enum into a code string. Several members share a code, for example both
        /// exemption members give "7".
        /// </summary>
        public string SituacaoTributariaEcf
        {
            get
            {
                // Evaluated on each read, so changing _tributacaoEcf through ComTributacaoEcf is
                // reflected in the next ObterLinha.
                switch (_tributacaoEcf)
                {
                    case Tributacao.Aliquota:
                        return "1";
                    case Tributacao.Isencao:
                    case Tributacao.NaoTributada:
                        return "7";
                    case Tributacao.ICMSRetidoST:
                    case Tributacao.SubstituicaoTributaria:
                        return "2";
                    case Tributacao.Nenhum:
                    case Tributacao.ReducaoBase:
                        return "3";
                    case Tributacao.Servicos:
                        return "8";
                    case Tributacao.AliquotaIss:
                    case Tributacao.NaoIncidenciaIss:
                        return "14";
                    case Tributacao.Importacao:
                    case Tributacao.RegimeCaixa:
                        return "9";
                    case Tributacao.RetencaoIss:
                    case Tributacao.IssqnSubstituicaoTributaria:
                        return "10";
                    // Any value not listed above, including a numeric value outside the declared
                    // members, falls through to an empty code.
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// Stored as given; it does not depend on SituacaoTributariaEcf or
        /// SituacaoTributariaPossuiEcf.
        /// </summary>
        public decimal SituacaoTributariaAliquotaEcf { get; protected set; }

        /// <summary>
        /// "P" when a positive substitution unit value exists; zero or negative gives "M", whatever
        /// the MVA percentage is.
        /// </summary>
        public string SubstituicaoTributariaBaseCalculo => SubstituicaoTributariaValorUnitario > 0 ? "P" : "M";

        public decimal SubstituicaoTributariaPercentualMva { get; protected set; }

        public decimal SubstituicaoTributariaValorUnitario { get; protected set; }

        public string SubstituicaoTributariaCodigoRecolhimento { get; protected set; }

        public string SubstituicaoTributariaProdutoIncluido { get; protected set; }

        /// <summary>
        /// Like Data, this defaults to DateTime.MinValue and is formatted into the line even when
        /// never set.
        /// </summary>
        public DateTime SubstituicaoTributariaDataInicio { get; protected set; }

        public int SubstituicaoTributariaGrupo { get; protected set; }

        /// <summary>
        /// Decimal text of the item type, for example 4 gives "4"; it reads the same field as the
        /// base-credit code.
        /// </summary>
        public string SubstituicaoTributariaCodigoTipoMercadoria => _tipoItem.ToString();

        /// <summary>
        /// The three RS columns are fixed empty strings and keep their place in the line.
        /// </summary>
        public string RSAnexoVaVb => string.Empty;

        public string RScodigoAnexoVa => string.Empty;

        public string RScodigoAnexoVb => string.Empty;

        /// <summary>
        /// Not part of ObterLinha's output. It carries the child records for whatever consumes this
        /// record, and may be null if never set.
        /// </summary>
        public IEnumerable<Registro0116> Registros0116 { get; protected set; }

        /// <summary>
        /// Entry point for the fluent style, returning an instance with only default values.
        /// </summary>
        public static Registro0115 Criar() => new Registro0115();

        /// <summary>
        /// Example of the Com* pattern: after var a = Criar(); var b = a.ComDescricao("x");, both a
        /// and b hold "x", but b is a separate object. A later b.ComData(d) changes b and the
        /// object it returns, not a.
        /// </summary>
        public Registro0115 ComData(DateTime data)
        {
            Data = data;
            return Build();
        }

        /// <summary>
        /// Same pattern: assigns on this instance, then returns a fresh copy.
        /// </summary>
        public Registro0115 ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        /// <summary>
        /// The value set here must be non-null before ObterLinha, since three derived flags call
        /// Equals on it.
        /// </summary>
        public Registro0115 ComPisCofinsTipoContribuicao(string piscofinstipocontribuicao)
        {
            PisCofinsTipoContribuicao = piscofinstipocontribuicao;
            return Build();
        }

        public Registro0115 ComPisCofinsEntradasCST(int piscofinsentradascst)
        {
            PisCofinsEntradasCST = piscofinsentradascst;
            return Build();
        }

        public Registro0115 ComPisCofinsEntradasVinculoCredito(string piscofinsentradasvinculocredito)
        {
            PisCofinsEntradasVinculoCredito = piscofinsentradasvinculocredito;
            return Build();
        }

        public Registro0115 ComPisCofinsEntradasCodigoRecolhimentoPis(string piscofinsentradascodigorecolhimentopis)
        {
            PisCofinsEntradasCodigoRecolhimentoPis = piscofinsentradascodigorecolhimentopis;
            return Build();
        }

        public Registro0115 ComPisCofinsEntradasCodigoRecolhimentoCofins(string piscofinsentradascodigorecolhimentocofins)
        {
            PisCofinsEntradasCodigoRecolhimentoCofins = piscofinsentradascodigorecolhimentocofins;
            return Build();
        }

        /// <summary>
        /// Together with the COFINS unit value, this decides the entry unit flag and whether the
        /// unit and factor columns are filled.
        /// </summary>
        public Registro0115 ComPisCofinsEntradasValorUnidadePis(decimal piscofinsentradasvalorunidadepis)
        {
            PisCofinsEntradasValorUnidadePis = piscofinsentradasvalorunidadepis;
            return Build();
        }

        public Registro0115 ComPisCofinsEntradasValorUnidadeCofins(decimal piscofinsentradasvalorunidadecofins)
        {
            PisCofinsEntradasValorUnidadeCofins = piscofinsentradasvalorunidadecofins;
            return Build();
        }

        public Registro0115 ComPisCofinsEntradasAliquotaPis(decimal piscofinsentradasaliquotapis)
        {
            PisCofinsEntradasAliquotaPis = piscofinsentradasaliquotapis;
            return Build();
        }

        public Registro0115 ComPisCofinsEntradasAliquotaCofins(decimal piscofinsentradasaliquotacofins)
        {
            PisCofinsEntradasAliquotaCofins = piscofinsentradasaliquotacofins;
            return Build();
        }

        public Registro0115 ComPisCofinsSaidasCST(int piscofinssaidascst)
        {
            PisCofinsSaidasCST = piscofinssaidascst;
            return Build();
        }

        public Registro0115 ComPisCofinsSaidasNaturezaReceita(string piscofinssaidasnaturezareceita)
        {
            PisCofinsSaidasNaturezaReceita = piscofinssaidasnaturezareceita;
            return Build();
        }

        public Registro0115 ComPisCofinsSaidasCodigoRecolhimentoPis(string piscofinssaidascodigorecolhimentopis)
        {
            PisCofinsSaidasCodigoRecolhimentoPis = piscofinssaidascodigorecolhimentopis;
            return Build();
        }

        public Registro0115 ComPisCofinsSaidasCodigoRecolhimentoCofins(string piscofinssaidascodigorecolhimentocofins)
        {
            PisCofinsSaidasCodigoRecolhimentoCofins = piscofinssaidascodigorecolhimentocofins;
            return Build();
        }

        /// <summary>
        /// A positive value also turns PisCofinsSaidasReducaoBaseCalculo to "S".
        /// </summary>
        public Registro0115 ComPisCofinsSaidasPercentualReducaoBaseCalculo(decimal piscofinssaidaspercentualreducaobasecalculo)
        {
            PisCofinsSaidasPercentualReducaoBaseCalculo = piscofinssaidaspercentualreducaobasecalculo;
            return Build();
        }

        public Registro0115 ComPisCofinsSaidasAliquotaDiferenciadaPis(decimal piscofinssaidasaliquotadiferenciadapis)
        {
            PisCofinsSaidasAliquotaDiferenciadaPis = piscofinssaidasaliquotadiferenciadapis;
            return Build();
        }

        public Registro0115 ComPisCofinsSaidasAliquotaDiferenciadaCofins(decimal piscofinssaidasaliquotadiferenciadacofins)
        {
            PisCofinsSaidasAliquotaDiferenciadaCofins = piscofinssaidasaliquotadiferenciadacofins;
            return Build();
        }

        public Registro0115 ComPisCofinsSaidasBebidasFriasAliquotaDiferenciadaPis(decimal piscofinssaidasbebidasfriasaliquotadiferenciadapis)
        {
            PisCofinsSaidasBebidasFriasAliquotaDiferenciadaPis = piscofinssaidasbebidasfriasaliquotadiferenciadapis;
            return Build();
        }

        public Registro0115 ComPisCofinsSaidasBebidasFriasAliquotaDiferenciadaCofins(decimal piscofinssaidasbebidasfriasaliquotadiferenciadacofins)
        {
            PisCofinsSaidasBebidasFriasAliquotaDiferenciadaCofins = piscofinssaidasbebidasfriasaliquotadiferenciadacofins;
            return Build();
        }

        /// <summary>
        /// Together with the COFINS unit value, this decides the outflow unit flag and its
        /// dependent columns.
        /// </summary>
        public Registro0115 ComPisCofinsSaidasValorUnidadePis(decimal piscofinssaidasvalorunidadepis)
        {
            PisCofinsSaidasValorUnidadePis = piscofinssaidasvalorunidadepis;
            return Build();
        }

        public Registro0115 ComPisCofinsSaidasValorUnidadeCofins(decimal piscofinssaidasvalorunidadecofins)
        {
            PisCofinsSaidasValorUnidadeCofins = piscofinssaidasvalorunidadecofins;
            return Build();
        }

        /// <summary>
        /// Also switches PisCofinsProdutoComMarcaComercialRefri to "S" when positive.
        /// </summary>
        public Registro0115 ComPisCofinsTabelaMarcaGrupo(int piscofinstabelamarcagrupo)
        {
            PisCofinsTabelaMarcaGrupo = piscofinstabelamarcagrupo;
            return Build();
        }

        public Registro0115 ComPisCofinsMarcaGrupo(string piscofinsmarcagrupo)
        {
            PisCofinsMarcaGrupo = piscofinsmarcagrupo;
            return Build();
        }

        public Registro0115 ComIcmsEntradasCstCsosn(int icmsentradascstcsosn)
        {
            IcmsEntradasCstCsosn = icmsentradascstcsosn;
            return Build();
        }

        /// <summary>
        /// Also decides SimplesNacionalIncidenciaPisCofins through its greater-than-100 test.
        /// </summary>
        public Registro0115 ComIcmsSaidasCstCsosn(int icmssaidascstcsosn)
        {
            IcmsSaidasCstCsosn = icmssaidascstcsosn;
            return Build();
        }

        public Registro0115 ComIcmsCodigoTabelaAliquotaIcms(int icmscodigotabelaaliquotaicms)
        {
            IcmsCodigoTabelaAliquotaIcms = icmscodigotabelaaliquotaicms;
            return Build();
        }

        public Registro0115 ComIcmsAliquotaInterna(decimal icmsaliquotainterna)
        {
            IcmsAliquotaInterna = icmsaliquotainterna;
            return Build();
        }

        public Registro0115 ComIpiEntradasCST(int ipientradascst)
        {
            IpiEntradasCST = ipientradascst;
            return Build();
        }

        public Registro0115 ComIpiSaidasCST(int ipisaidascst)
        {
            IpiSaidasCST = ipisaidascst;
            return Build();
        }

        public Registro0115 ComIpiCodigoRecolhimento(string ipicodigorecolhimento)
        {
            IpiCodigoRecolhimento = ipicodigorecolhimento;
            return Build();
        }

        public Registro0115 ComIpiAliquota(decimal ipialiquota)
        {
            IpiAliquota = ipialiquota;
            return Build();
        }

        public Registro0115 ComIpiClasseEnquadramento(string ipiclasseenquadramento)
        {
            IpiClasseEnquadramento = ipiclasseenquadramento;
            return Build();
        }

        /// <summary>
        /// Also decides IpiPorUnidadeMedida.
        /// </summary>
        public Registro0115 ComIpiValorUnidadeMedida(decimal ipivalorunidademedida)
        {
            IpiValorUnidadeMedida = ipivalorunidademedida;
            return Build();
        }

        public Registro0115 ComSituacaoTributariaAliquotaEcf(decimal situacaotributariaaliquotaecf)
        {
            SituacaoTributariaAliquotaEcf = situacaotributariaaliquotaecf;
            return Build();
        }

        public Registro0115 ComSubstituicaoTributariaPercentualMva(decimal substituicaotributariapercentualmva)
        {
            SubstituicaoTributariaPercentualMva = substituicaotributariapercentualmva;
            return Build();
        }

        /// <summary>
        /// Also decides SubstituicaoTributariaBaseCalculo between "P" and "M".
        /// </summary>
        public Registro0115 ComSubstituicaoTributariaValorUnitario(decimal substituicaotributariavalorunitario)
        {
            SubstituicaoTributariaValorUnitario = substituicaotributariavalorunitario;
            return Build();
        }

        public Registro0115 ComSubstituicaoTributariaCodigoRecolhimento(string substituicaotributariacodigorecolhimento)
        {
            SubstituicaoTributariaCodigoRecolhimento = substituicaotributariacodigorecolhimento;
            return Build();
        }

        public Registro0115 ComSubstituicaoTributariaProdutoIncluido(string substituicaotributariaprodutoincluido)
        {
            SubstituicaoTributariaProdutoIncluido = substituicaotributariaprodutoincluido;
            return Build();
        }

        public Registro0115 ComSubstituicaoTributariaDataInicio(DateTime substituicaotributariadatainicio)
        {
            SubstituicaoTributariaDataInicio = substituicaotributariadatainicio;
            return Build();
        }

        public Registro0115 ComSubstituicaoTributariaGrupo(int substituicaotributariagrupo)
        {
            SubstituicaoTributariaGrupo = substituicaotributariagrupo;
            return Build();
        }

        /// <summary>
        /// Stores the given reference; later changes to that sequence are visible through every
        /// copy that shares it.
        /// </summary>
        public Registro0115 ComRegistros0116(IEnumerable<Registro0116> registros0116)
        {
            Registros0116 = registros0116;
            return Build();
        }

        /// <summary>
        /// Affects two outputs at once: the base-credit code and the goods-type text.
        /// </summary>
        public Registro0115 ComTipoItem(int tipoItem)
        {
            _tipoItem = tipoItem;
            return Build();
        }

        /// <summary>
        /// Only takes part in comparisons, so it may be set before or after the unit values with
        /// the same result.
        /// </summary>
        public Registro0115 ComUnidadeMedida(string unidadeMedida)
        {
            _unidadeMedida = unidadeMedida;
            return Build();
        }

        /// <summary>
        /// Must be non-null before ObterLinha, because the IPI "unit differs" flag dereferences it
        /// unconditionally.
        /// </summary>
        public Registro0115 ComUnidadeMedidaTributavel(string unidadeMedida)
        {
            _unidadeMedidaTributavel = unidadeMedida;
            return Build();
        }

        /// <summary>
        /// The factor appears in a column only where the matching "unit differs" flag is "S".
        /// </summary>
        public Registro0115 ComUnidadeMedidaTributavelFatorConversao(decimal unidademedidafatorConversao)
        {
            _unidadeMedidaTributavelFatorConversao = unidademedidafatorConversao;
            return Build();
        }

        public Registro0115 ComAliquotasDiversas(bool aliquotasDiversas)
        {
            _aliquotasDiversas = aliquotasDiversas;
            return Build();
        }

        /// <summary>
        /// Selects 2 or 1 for SimplesNacionalIncidenciaPisCofinsTributacao.
        /// </summary>
        public Registro0115 ComPisCofinsSubstituicaoTributaria(bool pisCofinsSubstituicaoTributaria)
        {
            _pisCofinsSubstituicaoTributaria = pisCofinsSubstituicaoTributaria;
            return Build();
        }

        /// <summary>
        /// Changes the code SituacaoTributariaEcf returns on its next read.
        /// </summary>
        public Registro0115 ComTributacaoEcf(Tributacao tributacaoEcf)
        {
            _tributacaoEcf = tributacaoEcf;
            return Build();
        }

        public Registro0115 ComPossuiEcf(bool possuiEcf)
        {
            _possuiEcf = possuiEcf;
            return Build();
        }

        /// <summary>
        /// Concatenates every column in a fixed order, passing text values through
        /// FormatarAlfanumerico, numbers through FormatarNumerico and dates through FormatarData.
        /// It appends Formatos.Delimitador after the last column. Reordering terms changes the
        /// column layout of the produced line.
        /// </summary>
        public string ObterLinha()
        {
            // The COFINS cumulative flag comes before the PIS one, and the soft-drink flag appears
            // twice, once through PisCofinsSaidaCalcularBebidasFrias. Registros0116 is not part of
            // this line.
            return
                Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarData(Data, "dd/MM/yyyy") +
                Formatos.FormatarAlfanumerico(Descricao, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsTipoContribuicao, 1) +
                Formatos.FormatarAlfanumerico(PisCofinsCofinsComIncidenciaCumulativa, 1) +
                Formatos.FormatarAlfanumerico(PisCofinsPisComIncidenciaCumulativa, 1) +
                Formatos.FormatarNumerico(PisCofinsEntradasCST, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsEntradasVinculoCredito, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsEntradasBaseCredito, 2) +
                Formatos.FormatarAlfanumerico(PisCofinsEntradasCodigoRecolhimentoPis, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsEntradasCodigoRecolhimentoCofins, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsEntradasAproveitarCreditoReceitaNaoCumulativa, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsEntradasExcluirValoresBaseCalculoImportacao, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsEntradasUnidadeMedida, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsEntradasUnidadeMedidaDiferente, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsEntradasUnidadeMedidaTributavel, 0) +
                Formatos.FormatarNumerico(PisCofinsEntradasUnidadeMedidaTributavelFatorConversao, 2) +
                Formatos.FormatarNumerico(PisCofinsEntradasValorUnidadePis, 2) +
                Formatos.FormatarNumerico(PisCofinsEntradasValorUnidadeCofins, 2) +
                Formatos.FormatarAlfanumerico(PisCofinsEntradasAliquota, 0) +
                Formatos.FormatarNumerico(PisCofinsEntradasAliquotaPis, 2) +
                Formatos.FormatarNumerico(PisCofinsEntradasAliquotaCofins, 2) +
                Formatos.FormatarNumerico(PisCofinsSaidasCST, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsSaidasNaturezaReceita, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsSaidasCodigoRecolhimentoPis, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsSaidasReducaoBaseCalculo, 0) +
                Formatos.FormatarNumerico(PisCofinsSaidasPercentualReducaoBaseCalculo, 2) +
                Formatos.FormatarAlfanumerico(PisCofinsSaidaCalcularBebidasFrias, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsSaidasAliquotaDiferenciada, 0) +
                Formatos.FormatarNumerico(PisCofinsSaidasAliquotaDiferenciadaPis, 2) +
                Formatos.FormatarNumerico(PisCofinsSaidasAliquotaDiferenciadaCofins, 2) +
                Formatos.FormatarAlfanumerico(PisCofinsSaidasAliquotaDiferenciadaBebidasFrias, 0) +
                Formatos.FormatarNumerico(PisCofinsSaidasBebidasFriasAliquotaDiferenciadaPis, 2) +
                Formatos.FormatarNumerico(PisCofinsSaidasBebidasFriasAliquotaDiferenciadaCofins, 2) +
                Formatos.FormatarAlfanumerico(PisCofinsSaidasUnidadeMedida, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsSaidasUnidadeMedidaTributavelDiferente, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsSaidasUnidadeMedidaTributavel, 0) +
                Formatos.FormatarNumerico(PisCofinsSaidasUnidadeMedidaTributavelFatorConversao, 2) +
                Formatos.FormatarNumerico(PisCofinsSaidasValorUnidadePis, 2) +
                Formatos.FormatarNumerico(PisCofinsSaidasValorUnidadeCofins, 2) +
                Formatos.FormatarAlfanumerico(PisCofinsProdutoComMarcaComercialRefri, 0) +
                Formatos.FormatarNumerico(PisCofinsTabelaMarcaGrupo, 0) +
                Formatos.FormatarAlfanumerico(PisCofinsMarcaGrupo, 0) +
                Formatos.FormatarNumerico(IcmsEntradasCstCsosn, 0) +
                Formatos.FormatarNumerico(IcmsSaidasCstCsosn, 0) +
                Formatos.FormatarNumerico(IcmsCodigoTabelaAliquotaIcms, 0) +
                Formatos.FormatarNumerico(IcmsAliquotaInterna, 2) +
                Formatos.FormatarAlfanumerico(IcmsProdutoComAliquotasDiversas, 0) +
                Formatos.FormatarNumerico(IpiEntradasCST, 0) +
                Formatos.FormatarNumerico(IpiSaidasCST, 0) +
                Formatos.FormatarAlfanumerico(IpiCodigoRecolhimento, 0) +
                Formatos.FormatarAlfanumerico(IpiPeriodicidade, 0) +
                Formatos.FormatarNumerico(IpiAliquota, 2) +
                Formatos.FormatarAlfanumerico(IpiPorUnidadeMedida, 0) +
                Formatos.FormatarAlfanumerico(IpiUnidadeMedidaTributavelDiferente, 0) +
                Formatos.FormatarAlfanumerico(IpiUnidadeMedidaTributavel, 0) +
                Formatos.FormatarNumerico(IpiUnidadeMedidaTributavelFatorConversao, 2) +
                Formatos.FormatarAlfanumerico(IpiClasseEnquadramento, 0) +
                Formatos.FormatarNumerico(IpiValorUnidadeMedida, 2) +
                Formatos.FormatarAlfanumerico(SimplesNacionalIncidenciaPisCofins, 0) +
                Formatos.FormatarNumerico(SimplesNacionalIncidenciaPisCofinsTributacao, 0) +
                Formatos.FormatarAlfanumerico(SituacaoTributariaPossuiEcf, 0) +
                Formatos.FormatarAlfanumerico(SituacaoTributariaEcf, 0) +
                Formatos.FormatarNumerico(SituacaoTributariaAliquotaEcf, 2) +
                Formatos.FormatarAlfanumerico(SubstituicaoTributariaBaseCalculo, 0) +
                Formatos.FormatarNumerico(SubstituicaoTributariaPercentualMva, 2) +
                Formatos.FormatarNumerico(SubstituicaoTributariaValorUnitario, 2) +
                Formatos.FormatarAlfanumerico(SubstituicaoTributariaCodigoRecolhimento, 0) +
                Formatos.FormatarAlfanumerico(SubstituicaoTributariaProdutoIncluido, 0) +
                Formatos.FormatarData(SubstituicaoTributariaDataInicio, "dd/MM/yyyy") +
                Formatos.FormatarNumerico(SubstituicaoTributariaGrupo, 0) +
                Formatos.FormatarAlfanumerico(SubstituicaoTributariaCodigoTipoMercadoria, 0) +
                Formatos.FormatarAlfanumerico(RSAnexoVaVb, 0) +
                Formatos.FormatarAlfanumerico(RScodigoAnexoVa, 0) +
                Formatos.FormatarAlfanumerico(RScodigoAnexoVb, 0) +
                Formatos.Delimitador;
        }
    }
}
