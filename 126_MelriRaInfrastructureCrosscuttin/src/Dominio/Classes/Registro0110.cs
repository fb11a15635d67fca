/*
 * Builds one "0110" record line for an accounting export, describing an item's PIS/COFINS, ICMS,
 * IPI and tax-substitution settings. A caller starts from Criar and chains the Com methods. Each
 * one writes a value into the receiver and then returns a new instance copied from it through
 * Build. ObterLinha concatenates the formatted fields in a fixed order. Many "S"/"N" indicators
 * are not stored: they are computed on each read from the stored rates, unit values, units and
 * contribution type, so they always follow the latest values set.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// State lives in two places: private fields for inputs that are only used to derive other
    /// values, and public properties with protected setters for values written almost directly. Any
    /// new value must be added to the positional constructor, to Build and to a Com method, or it
    /// is lost on the next copy.
    /// </summary>
    public class Registro0110 : IRegistro
    {
        /// <summary>
        /// Read only through HelperBaseCredito to produce PisCofinsEntradasBaseCredito. The mapping
        /// from item type to code lives in that helper.
        /// </summary>
        private int _tipoItem;
        /// <summary>
        /// Compared with _unidadeMedidaTributavel through string.Equals(string), which is ordinal
        /// and case-sensitive. So "un" and "UN" count as different units.
        /// </summary>
        private string _unidadeMedida;
        /// <summary>
        /// Dereferenced only after a positive per-unit PIS or COFINS value makes the unit flag "S".
        /// The &amp;&amp; short-circuits, so null is tolerated while both per-unit values are zero.
        /// Once either value is positive, null throws.
        /// </summary>
        private string _unidadeMedidaTributavel;
        /// <summary>
        /// Emitted only when the entry or exit unit-differs flag is "S"; otherwise the matching
        /// property reports 0.
        /// </summary>
        private decimal _unidadeMedidaTributavelFatorConversao;
        private bool _aliquotasDiversas;
        /// <summary>
        /// Drives SimplesNacionalIncidenciaPisCofinsTributacao: true gives 2, false gives 1.
        /// </summary>
        private bool _pisCofinsSubstituicaoTributaria;
        private Tributacao _tributacaoEcf;
        private bool _possuiEcf;

        /// <summary>
        /// Reachable only through Criar. It leaves every string null, every number zero, every bool
        /// false and the enum at its default value.
        /// </summary>
        private Registro0110()
        {

        }

        /// <summary>
        /// Arguments are positional, and many are adjacent decimals or strings. A shifted argument
        /// here or in Build compiles silently and moves a value into the wrong field. Build passes
        /// them in exactly this order.
        /// </summary>
        public Registro0110(int tipoItem, string unidadeMedida, string unidadeMedidaTributavel, decimal unidadeMedidaTributavelFatorConversao, bool aliquotasDiversas, bool pisCofinsSubstituicaoTributaria, Tributacao tributacaoEcf, bool possuiEcf,
            string descricao, string pisCofinsTipoContribuicao, int pisCofinsEntradasCst, string pisCofinsEntradasVinculoCredito, string pisCofinsEntradasCodigoRecolhimentoPis, string pisCofinsEntradasCodigoRecolhimentoCofins, decimal pisCofinsEntradasValorUnidadePis, decimal pisCofinsEntradasValorUnidadeCofins, decimal pisCofinsEntradasAliquotaPis, decimal pisCofinsEntradasAliquotaCofins,
            int pisCofinsSaidasCst, string pisCofinsSaidasNaturezaReceita, string pisCofinsSaidasCodigoRecolhimentoPis, string pisCofinsSaidasCodigoRecolhimentoCofins, decimal pisCofinsSaidasPercentualReducaoBaseCalculo, decimal pisCofinsSaidasAliquotaDiferenciadaPis, decimal pisCofinsSaidasAliquotaDiferenciadaCofins, decimal pisCofinsSaidasValorUnidadePis, decimal pisCofinsSaidasValorUnidadeCofins,
            string pisCofinsTabelaMarcaGrupo, string pisCofinsMarcaGrupo, string icmsEntradasCstCsosn, string icmsSaidasCstCsosn, int ipiEntradasCst, int ipiSaidasCst, string ipiCodigoRecolhimento, decimal substituicaoTributariaPercentualMva, decimal substituicaoTributariaValorUnitario, decimal ipiAliquota,
            decimal icmsAliquota)
        {
            this._tipoItem = tipoItem;
            this._unidadeMedida = unidadeMedida;
            this._unidadeMedidaTributavel = unidadeMedidaTributavel;
            this._unidadeMedidaTributavelFatorConversao = unidadeMedidaTributavelFatorConversao;
            this._aliquotasDiversas = aliquotasDiversas;
            this._pisCofinsSubstituicaoTributaria = pisCofinsSubstituicaoTributaria;
            this._tributacaoEcf = tributacaoEcf;
            this._possuiEcf = possuiEcf;
            
            this.Descricao = descricao;
            this.PisCofinsTipoContribuicao = pisCofinsTipoContribuicao;
            this.PisCofinsEntradasCST = pisCofinsEntradasCst;
            this.PisCofinsEntradasVinculoCredito = pisCofinsEntradasVinculoCredito;
            this.PisCofinsEntradasCodigoRecolhimentoPis = pisCofinsEntradasCodigoRecolhimentoPis;
            this.PisCofinsEntradasCodigoRecolhimentoCofins = pisCofinsEntradasCodigoRecolhimentoCofins;
            this.PisCofinsEntradasValorUnidadePis = pisCofinsEntradasValorUnidadePis;
            this.PisCofinsEntradasValorUnidadeCofins = pisCofinsEntradasValorUnidadeCofins;
            this.PisCofinsEntradasAliquotaPis = pisCofinsEntradasAliquotaPis;
            this.PisCofinsEntradasAliquotaCofins = pisCofinsEntradasAliquotaCofins;
            this.PisCofinsSaidasCST = pisCofinsSaidasCst;
            this.PisCofinsSaidasNaturezaReceita = pisCofinsSaidasNaturezaReceita;
            this.PisCofinsSaidasCodigoRecolhimentoPis = pisCofinsSaidasCodigoRecolhimentoPis;
            this.PisCofinsSaidasCodigoRecolhimentoCofins = pisCofinsSaidasCodigoRecolhimentoCofins;
            this.PisCofinsSaidasPercentualReducaoBaseCalculo = pisCofinsSaidasPercentualReducaoBaseCalculo;
            // The parameters named "AliquotaDiferenciada" are stored in PisCofinsSaidasAliquotaPis
            // and PisCofinsSaidasAliquotaCofins. Those properties then feed the
            // PisCofinsSaidasAliquota flag.
            this.PisCofinsSaidasAliquotaPis = pisCofinsSaidasAliquotaDiferenciadaPis;
            this.PisCofinsSaidasAliquotaCofins = pisCofinsSaidasAliquotaDiferenciadaCofins;
            this.PisCofinsSaidasValorUnidadePis = pisCofinsSaidasValorUnidadePis;
            this.PisCofinsSaidasValorUnidadeCofins = pisCofinsSaidasValorUnidadeCofins;
            this.PisCofinsTabelaMarcaGrupo = pisCofinsTabelaMarcaGrupo;
            this.PisCofinsMarcaGrupo = pisCofinsMarcaGrupo;
            this.IcmsEntradasCstCsosn = icmsEntradasCstCsosn;
            this.IcmsSaidasCstCsosn = icmsSaidasCstCsosn;
            this.IpiEntradasCST = ipiEntradasCst;
            this.IpiSaidasCST = ipiSaidasCst;
            this.IpiAliquota = ipiAliquota;
            this.IcmsAliquota = icmsAliquota;
            this.IpiCodigoRecolhimento = ipiCodigoRecolhimento;
            this.SubstituicaoTributariaPercentualMva = substituicaoTributariaPercentualMva;
            this.SubstituicaoTributariaValorUnitario = substituicaoTributariaValorUnitario;
        }

        /// <summary>
        /// Copies every private field and property into a fresh instance through the positional
        /// constructor. The copy holds the same values as the receiver at call time, and later
        /// changes to the receiver do not reach it.
        /// </summary>
        protected Registro0110 Build()
        {
            return new Registro0110(_tipoItem, _unidadeMedida, _unidadeMedidaTributavel, _unidadeMedidaTributavelFatorConversao, _aliquotasDiversas, _pisCofinsSubstituicaoTributaria, _tributacaoEcf, _possuiEcf,
                this.Descricao, this.PisCofinsTipoContribuicao, this.PisCofinsEntradasCST, this.PisCofinsEntradasVinculoCredito, this.PisCofinsEntradasCodigoRecolhimentoPis, this.PisCofinsEntradasCodigoRecolhimentoCofins, this.PisCofinsEntradasValorUnidadePis, this.PisCofinsEntradasValorUnidadeCofins, this.PisCofinsEntradasAliquotaPis, this.PisCofinsEntradasAliquotaCofins,
                this.PisCofinsSaidasCST, this.PisCofinsSaidasNaturezaReceita, this.PisCofinsSaidasCodigoRecolhimentoPis, this.PisCofinsSaidasCodigoRecolhimentoCofins, this.PisCofinsSaidasPercentualReducaoBaseCalculo, this.PisCofinsSaidasAliquotaPis, this.PisCofinsSaidasAliquotaCofins, this.PisCofinsSaidasValorUnidadePis, this.PisCofinsSaidasValorUnidadeCofins,
                this.PisCofinsTabelaMarcaGrupo, this.PisCofinsMarcaGrupo, this.IcmsEntradasCstCsosn, this.IcmsSaidasCstCsosn, this.IpiEntradasCST, this.IpiSaidasCST, this.IpiCodigoRecolhimento, this.SubstituicaoTributariaPercentualMva, this.SubstituicaoTributariaValorUnitario, this.IpiAliquota,
                this.IcmsAliquota);
        }

        public string Tipo
        {
            // Constant record type. ObterLinha writes it as the first field.
            get { return "0110"; }
        }

        public string Descricao { get; protected set; }

        public int PisCofinsEntradasCST { get; protected set; }

        public string PisCofinsEntradasVinculoCredito { get; protected set; }

        public string PisCofinsEntradasBaseCredito
        {
            // Computed on every read from _tipoItem, so ComTipoItem changes it. ObterLinha formats
            // it with 2 as the second argument, unlike most alphanumeric fields, which use 0.
            get { return HelperBaseCredito.ObterCodigoBaseCredito(_tipoItem); }
        }

        public string PisCofinsEntradasAproveitarCreditoReceitaNaoCumulativa
        {
            // "S" only when PisCofinsTipoContribuicao is exactly "N". A null contribution type
            // throws here because Equals is called on it, so it must be set before ObterLinha.
            get { return this.PisCofinsTipoContribuicao.Equals("N") ? "S" : "N"; }
        }

        public string PisCofinsEntradasAliquota
        {
            // For example, a PIS rate of 1.65 and a COFINS rate of 0 give "S"; both zero give "N".
            // Negative rates also give "N".
            get { return this.PisCofinsEntradasAliquotaPis > 0 || this.PisCofinsEntradasAliquotaCofins > 0 ? "S" : "N"; }
        }

        public decimal PisCofinsEntradasAliquotaPis { get; protected set; }
        public decimal PisCofinsEntradasAliquotaCofins { get; protected set; }

        public string PisCofinsEntradasUnidadeMedida
        {
            // "S" when either per-unit entry value is positive. This flag gates the unit-differs
            // logic below.
            get { return this.PisCofinsEntradasValorUnidadePis > 0 || this.PisCofinsEntradasValorUnidadeCofins > 0 ? "S" : "N"; }
        }

        public string PisCofinsEntradasUnidadeMedidaDiferente
        {
            // For example, PIS per unit 0.10, unit "UN" and taxable unit "CX" give "S". With both
            // per-unit values at 0 the result is "N" even if the units differ.
            get { return this.PisCofinsEntradasUnidadeMedida.Equals("S") && !_unidadeMedidaTributavel.Equals(_unidadeMedida) ? "S" : "N"; }
        }

        public string PisCofinsEntradasUnidadeMedidaTributavel
        {
            // Empty unless the unit-differs flag is "S", so the taxable unit appears in the line
            // only alongside a positive per-unit value.
            get { return this.PisCofinsEntradasUnidadeMedidaDiferente.Equals("S") ? _unidadeMedidaTributavel : string.Empty; }
        }

        public decimal PisCofinsEntradasUnidadeMedidaTributavelFatorConversao
        {
            // With the example above and a conversion factor of 12, this returns 12. When the flag
            // is "N", it returns 0 whatever factor was set.
            get { return this.PisCofinsEntradasUnidadeMedidaDiferente.Equals("S") ? _unidadeMedidaTributavelFatorConversao : 0; }
        }


        public decimal PisCofinsEntradasValorUnidadePis { get; protected set; }
        public decimal PisCofinsEntradasValorUnidadeCofins { get; protected set; }
        public int PisCofinsSaidasCST { get; protected set; }
        public string PisCofinsTipoContribuicao { get; protected set; }
        public string PisCofinsSaidasNaturezaReceita { get; protected set; }
        public string PisCofinsSaidasCodigoRecolhimentoPis { get; protected set; }
        public string PisCofinsSaidasCodigoRecolhimentoCofins { get; protected set; }

        public string PisCofinsSaidasAliquota
        {
            // Same rule as the entry side: "S" if either exit rate is positive.
            get { return this.PisCofinsSaidasAliquotaPis > 0 || this.PisCofinsSaidasAliquotaCofins > 0 ? "S" : "N"; }
        }

        public decimal PisCofinsSaidasAliquotaPis { get; protected set; }
        public decimal PisCofinsSaidasAliquotaCofins { get; protected set; }

        public string PisCofinsSaidasUnidadeMedida
        {
            get { return this.PisCofinsSaidasValorUnidadePis > 0 || this.PisCofinsSaidasValorUnidadeCofins > 0 ? "S" : "N"; }
        }

        public string PisCofinsSaidasUnidadeMedidaTributavelDiferente
        {
            // Mirrors the entry-side check, but it is driven by the exit per-unit values. So entry
            // and exit can disagree, for example entry "N" with exit "S".
            get { return this.PisCofinsSaidasUnidadeMedida.Equals("S") && !_unidadeMedidaTributavel.Equals(_unidadeMedida) ? "S" : "N"; }
        }

        public string PisCofinsSaidasUnidadeMedidaTributavel
        {
            // Empty unless the exit unit-differs flag is "S".
            get { return this.PisCofinsSaidasUnidadeMedidaTributavelDiferente.Equals("S") ? _unidadeMedidaTributavel : string.Empty; }
        }

        public decimal PisCofinsSaidasUnidadeMedidaTributavelFatorConversao
        {
            // Returns the shared conversion factor only when the exit unit-differs flag is "S",
            // otherwise 0. The entry and exit sides read the same factor field.
            get { return this.PisCofinsSaidasUnidadeMedidaTributavelDiferente.Equals("S") ? _unidadeMedidaTributavelFatorConversao : 0; }
        }

        public decimal PisCofinsSaidasValorUnidadePis { get; protected set; }
        public decimal PisCofinsSaidasValorUnidadeCofins { get; protected set; }
        public string PisCofinsTabelaMarcaGrupo { get; protected set; }
        public string PisCofinsMarcaGrupo { get; protected set; }
        /// <summary>
        /// Both cumulative-incidence flags use the same test: "S" only for contribution type "C".
        /// Any other value, such as "N" or "X", gives "N" for both. A null contribution type
        /// throws.
        /// </summary>
        public string PisCofinsPisComIncidenciaCumulativa { get { return this.PisCofinsTipoContribuicao.Equals("C") ? "S" : "N"; } }
        public string PisCofinsCofinsComIncidenciaCumulativa { get { return this.PisCofinsTipoContribuicao.Equals("C") ? "S" : "N"; } }
        public string IcmsEntradasCstCsosn { get; protected set; }

        public string IcmsSaidasCstCsosn { get; protected set; }
        public decimal IcmsAliquota { get; protected set; }

        public int IpiEntradasCST { get; protected set; }

        public int IpiSaidasCST { get; protected set; }

        /// <summary>
        /// Always returns an empty string. The same holds for the FUNDEPEC, PRODEPE and RS
        /// properties below, so their positions in the line carry no item data.
        /// </summary>
        public string IpiPeriodicidade { get { return ""; } }

        public decimal IpiAliquota { get; protected set; }

        public string SimplesNacionalIncidenciaPisCofins
        {
            // "S" only for a non-empty exit ICMS code of exactly three characters. For example,
            // "102" gives "S", while "00", "" and null give "N".
            get { return string.IsNullOrEmpty(this.IcmsSaidasCstCsosn) || this.IcmsSaidasCstCsosn.Length != 3 ? "N" : "S"; }
        }
        public string ExcluirValoresBaseCalculoImportacao { get { return ""; } }

        public string ProdutoSujeiroAoCalculoFUNDEPEC { get { return ""; } }

        public string TipoProdutoFUNDEPEC { get { return ""; } }

        public string CalcularIncentivoPRODEPE { get { return ""; } }

        public string CodigoApuracaoPRODEPE { get { return ""; } }

        public string PisCofinsSaidasReducaoBaseCalculo
        {
            // "S" only when the exit reduction percentage is positive; zero or negative gives "N".
            get { return this.PisCofinsSaidasPercentualReducaoBaseCalculo > 0 ? "S" : "N"; }
        }

        public decimal PisCofinsSaidasPercentualReducaoBaseCalculo { get; protected set; }

        public int SimplesNacionalIncidenciaPisCofinsTributacao
        {
            // For example, with the substitution flag set the value is 2; left at the Criar
            // default (false) it is 1.
            get { return this._pisCofinsSubstituicaoTributaria ? 2 : 1; }
        }

        public string PisCofinsEntradasCodigoRecolhimentoPis { get; protected set; }
        public string PisCofinsEntradasCodigoRecolhimentoCofins { get; protected set; }
        public string SubstituicaoTributariaBaseCalculo
        {
            // "P" when a positive unit value is set, otherwise "M". So "M" is reported even when
            // both the MVA percentage and the unit value are zero.
            get { return this.SubstituicaoTributariaValorUnitario > 0 ? "P" : "M"; }

        }
        public decimal SubstituicaoTributariaPercentualMva { get; protected set; }

        public decimal SubstituicaoTributariaValorUnitario { get; protected set; }

        public string IpiCodigoRecolhimento { get; protected set; }

        /// <summary>
        /// Always empty, like RScodigoAnexoVa and RScodigoAnexoVb.
        /// </summary>
        public string RSAnexoVaVb { get { return string.Empty; } }

        public string RScodigoAnexoVa { get { return string.Empty; } }

        public string RScodigoAnexoVb { get { return string.Empty; } }

        /// <summary>
        /// Entry point for the fluent chain. The instance starts with null strings, so
        /// PisCofinsTipoContribuicao must be set before reading the flags that call Equals on it.
        /// </summary>
        public static Registro0110 Criar()
        {
            return new Registro0110();
        }

        /// <summary>
        /// Each Com method follows the same pattern: it assigns on the receiver, then returns a
        /// Build copy. The receiver is changed as well, so an instance kept from earlier in a chain
        /// also sees the new value.
        /// </summary>
        public Registro0110 ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this.Build();
        }

        public Registro0110 ComPisCofinsTipoContribuicao(string piscofinstipocontribuicao)
        {
            // Changes three derived flags together: AproveitarCreditoReceitaNaoCumulativa ("N"
            // gives "S") and both cumulative-incidence flags ("C" gives "S").
            this.PisCofinsTipoContribuicao = piscofinstipocontribuicao;
            return this.Build();
        }

        /// <summary>
        /// Stored as an int and written through FormatarNumerico with 0 as the second argument.
        /// </summary>
        public Registro0110 ComPisCofinsEntradasCST(int piscofinsentradascst)
        {
            this.PisCofinsEntradasCST = piscofinsentradascst;
            return this.Build();
        }

        public Registro0110 ComPisCofinsEntradasVinculoCredito(string piscofinsentradasvinculocredito)
        {
            this.PisCofinsEntradasVinculoCredito = piscofinsentradasvinculocredito;
            return this.Build();
        }

        public Registro0110 ComPisCofinsEntradasCodigoRecolhimentoPis(string piscofinsentradascodigorecolhimentopis)
        {
            this.PisCofinsEntradasCodigoRecolhimentoPis = piscofinsentradascodigorecolhimentopis;
            return this.Build();
        }

        public Registro0110 ComPisCofinsEntradasCodigoRecolhimentoCofins(string piscofinsentradascodigorecolhimentocofins)
        {
            this.PisCofinsEntradasCodigoRecolhimentoCofins = piscofinsentradascodigorecolhimentocofins;
            return this.Build();
        }

        /// <summary>
        /// A positive value here turns PisCofinsEntradasUnidadeMedida to "S". That can in turn
        /// expose the taxable unit and conversion factor if the units differ.
        /// </summary>
        public Registro0110 ComPisCofinsEntradasValorUnidadePis(decimal piscofinsentradasvalorunidadepis)
        {
            this.PisCofinsEntradasValorUnidadePis = piscofinsentradasvalorunidadepis;
            return this.Build();
        }

        public Registro0110 ComPisCofinsEntradasValorUnidadeCofins(decimal piscofinsentradasvalorunidadecofins)
        {
            this.PisCofinsEntradasValorUnidadeCofins = piscofinsentradasvalorunidadecofins;
            return this.Build();
        }

        /// <summary>
        /// A positive value here turns PisCofinsEntradasAliquota to "S".
        /// </summary>
        public Registro0110 ComPisCofinsEntradasAliquotaPis(decimal piscofinsentradasaliquotapis)
        {
            this.PisCofinsEntradasAliquotaPis = piscofinsentradasaliquotapis;
            return this.Build();
        }

        public Registro0110 ComPisCofinsEntradasAliquotaCofins(decimal piscofinsentradasaliquotacofins)
        {
            this.PisCofinsEntradasAliquotaCofins = piscofinsentradasaliquotacofins;
            return this.Build();
        }

        public Registro0110 ComPisCofinsSaidasCST(int piscofinssaidascst)
        {
            this.PisCofinsSaidasCST = piscofinssaidascst;
            return this.Build();
        }

        public Registro0110 ComPisCofinsSaidasNaturezaReceita(string piscofinssaidasnaturezareceita)
        {
            this.PisCofinsSaidasNaturezaReceita = piscofinssaidasnaturezareceita;
            return this.Build();
        }

        public Registro0110 ComPisCofinsSaidasCodigoRecolhimentoPis(string piscofinssaidascodigorecolhimentopis)
        {
            this.PisCofinsSaidasCodigoRecolhimentoPis = piscofinssaidascodigorecolhimentopis;
            return this.Build();
        }

        public Registro0110 ComPisCofinsSaidasCodigoRecolhimentoCofins(string piscofinssaidascodigorecolhimentocofins)
        {
            this.PisCofinsSaidasCodigoRecolhimentoCofins = piscofinssaidascodigorecolhimentocofins;
            return this.Build();
        }

        /// <summary>
        /// A positive percentage turns PisCofinsSaidasReducaoBaseCalculo to "S", and the percentage
        /// itself is written in the next field.
        /// </summary>
        public Registro0110 ComPisCofinsSaidasPercentualReducaoBaseCalculo(decimal piscofinssaidaspercentualreducaobasecalculo)
        {
            this.PisCofinsSaidasPercentualReducaoBaseCalculo = piscofinssaidaspercentualreducaobasecalculo;
            return this.Build();
        }

        /// <summary>
        /// Sets PisCofinsSaidasAliquotaPis despite the "Diferenciada" in the method name.
        /// </summary>
        public Registro0110 ComPisCofinsSaidasAliquotaDiferenciadaPis(decimal piscofinssaidasaliquotadiferenciadapis)
        {
            this.PisCofinsSaidasAliquotaPis = piscofinssaidasaliquotadiferenciadapis;
            return this.Build();
        }

        public Registro0110 ComPisCofinsSaidasAliquotaDiferenciadaCofins(decimal piscofinssaidasaliquotadiferenciadacofins)
        {
            this.PisCofinsSaidasAliquotaCofins = piscofinssaidasaliquotadiferenciadacofins;
            return this.Build();
        }

        /// <summary>
        /// A positive value turns PisCofinsSaidasUnidadeMedida to "S" and may expose the shared
        /// taxable unit and factor on the exit side.
        /// </summary>
        public Registro0110 ComPisCofinsSaidasValorUnidadePis(decimal piscofinssaidasvalorunidadepis)
        {
            this.PisCofinsSaidasValorUnidadePis = piscofinssaidasvalorunidadepis;
            return this.Build();
        }

        public Registro0110 ComPisCofinsSaidasValorUnidadeCofins(decimal piscofinssaidasvalorunidadecofins)
        {
            this.PisCofinsSaidasValorUnidadeCofins = piscofinssaidasvalorunidadecofins;
            return this.Build();
        }

        public Registro0110 ComPisCofinsTabelaMarcaGrupo(string piscofinstabelamarcagrupo)
        {
            this.PisCofinsTabelaMarcaGrupo = piscofinstabelamarcagrupo;
            return this.Build();
        }

        public Registro0110 ComPisCofinsMarcaGrupo(string piscofinsmarcagrupo)
        {
            this.PisCofinsMarcaGrupo = piscofinsmarcagrupo;
            return this.Build();
        }

        public Registro0110 ComIcmsEntradasCstCsosn(string icmsentradascstcsosn)
        {
            this.IcmsEntradasCstCsosn = icmsentradascstcsosn;
            return this.Build();
        }

        /// <summary>
        /// Its length decides SimplesNacionalIncidenciaPisCofins, so a two-digit code and a
        /// three-digit code produce different flags.
        /// </summary>
        public Registro0110 ComIcmsSaidasCstCsosn(string icmssaidascstcsosn)
        {
            this.IcmsSaidasCstCsosn = icmssaidascstcsosn;
            return this.Build();
        }

        public Registro0110 ComIpiEntradasCST(int ipientradascst)
        {
            this.IpiEntradasCST = ipientradascst;
            return this.Build();
        }

        public Registro0110 ComIpiSaidasCST(int ipisaidascst)
        {
            this.IpiSaidasCST = ipisaidascst;
            return this.Build();
        }

        public Registro0110 ComIpiCodigoRecolhimento(string ipicodigorecolhimento)
        {
            this.IpiCodigoRecolhimento = ipicodigorecolhimento;
            return this.Build();
        }


        /// <summary>
        /// Written as a number even when SubstituicaoTributariaBaseCalculo reports "P".
        /// </summary>
        public Registro0110 ComSubstituicaoTributariaPercentualMva(decimal substituicaotributariapercentualmva)
        {
            this.SubstituicaoTributariaPercentualMva = substituicaotributariapercentualmva;
            return this.Build();
        }

        /// <summary>
        /// A positive value switches SubstituicaoTributariaBaseCalculo from "M" to "P".
        /// </summary>
        public Registro0110 ComSubstituicaoTributariaValorUnitario(decimal substituicaotributariavalorunitario)
        {
            this.SubstituicaoTributariaValorUnitario = substituicaotributariavalorunitario;
            return this.Build();
        }

        /// <summary>
        /// Changes the value HelperBaseCredito derives for PisCofinsEntradasBaseCredito.
        /// </summary>
        public Registro0110 ComTipoItem(int tipoItem)
        {
            this._tipoItem = tipoItem;
            return this.Build();
        }

        /// <summary>
        /// Affects both the entry and exit unit-differs flags, because each compares this unit with
        /// the taxable unit.
        /// </summary>
        public Registro0110 ComUnidadeMedida(string unidadeMedida)
        {
            this._unidadeMedida = unidadeMedida;
            return this.Build();
        }

        public Registro0110 ComUnidadeMedidaTributavel(string unidadeMedida)
        {
            this._unidadeMedidaTributavel = unidadeMedida;
            return this.Build();
        }

        /// <summary>
        /// Shared by the entry and exit sides; emitted only where the matching unit-differs flag is
        /// "S".
        /// </summary>
        public Registro0110 ComUnidadeMedidaTributavelFatorConversao(decimal unidademedidafatorConversao)
        {
            this._unidadeMedidaTributavelFatorConversao = unidademedidafatorConversao;
            return this.Build();
        }

        public Registro0110 ComAliquotasDiversas(bool aliquotasDiversas)
        {
            this._aliquotasDiversas = aliquotasDiversas;
            return this.Build();
        }

        /// <summary>
        /// Switches SimplesNacionalIncidenciaPisCofinsTributacao between 1 (false) and 2 (true).
        /// </summary>
        public Registro0110 ComPisCofinsSubstituicaoTributaria(bool pisCofinsSubstituicaoTributaria)
        {
            this._pisCofinsSubstituicaoTributaria = pisCofinsSubstituicaoTributaria;
            return this.Build();
        }

        public Registro0110 ComTributacaoEcf(Tributacao tributacaoEcf)
        {
            this._tributacaoEcf = tributacaoEcf;
            return this.Build();
        }

        public Registro0110 ComPossuiEcf(bool possuiEcf)
        {
            this._possuiEcf = possuiEcf;
            return this.Build();
        }

        public Registro0110 ComIpiAliquota(decimal ipiAliquota)
        {
            this.IpiAliquota = ipiAliquota;
            return this.Build();
        }

        /// <summary>
        /// Written between the exit ICMS code and the entry IPI CST in ObterLinha, not next to
        /// IpiAliquota.
        /// </summary>
        public Registro0110 ComIcmsAliquota(decimal icmsAliquota)
        {
            this.IcmsAliquota = icmsAliquota;
            return this.Build();
        }

        /// <summary>
        /// Reads each property, so derived flags are computed at this moment from current values.
        /// Fields are concatenated in the order listed, with nothing inserted between them, and
        /// Formatos.Delimitador is appended last. The order differs from the constructor: for
        /// example, the contribution type follows the exit CST. Reordering the arguments changes
        /// the record layout.
        /// </summary>
        public string ObterLinha()
        {
            return string.Concat(
                Formatos.FormatarAlfanumerico(this.Tipo, 0),
                Formatos.FormatarAlfanumerico(this.Descricao, 0),
                Formatos.FormatarNumerico(this.PisCofinsEntradasCST, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsEntradasVinculoCredito, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsEntradasBaseCredito, 2),
                Formatos.FormatarAlfanumerico(this.PisCofinsEntradasAproveitarCreditoReceitaNaoCumulativa, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsEntradasAliquota, 0),
                Formatos.FormatarNumerico(this.PisCofinsEntradasAliquotaPis, 2),
                Formatos.FormatarNumerico(this.PisCofinsEntradasAliquotaCofins, 2),
                Formatos.FormatarAlfanumerico(this.PisCofinsEntradasUnidadeMedida, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsEntradasUnidadeMedidaDiferente, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsEntradasUnidadeMedidaTributavel, 0),
                Formatos.FormatarNumerico(this.PisCofinsEntradasUnidadeMedidaTributavelFatorConversao, 2),
                Formatos.FormatarNumerico(this.PisCofinsEntradasValorUnidadePis, 2),
                Formatos.FormatarNumerico(this.PisCofinsEntradasValorUnidadeCofins, 2),
                Formatos.FormatarNumerico(this.PisCofinsSaidasCST, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsTipoContribuicao, 1),
                Formatos.FormatarAlfanumerico(this.PisCofinsSaidasNaturezaReceita, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsSaidasCodigoRecolhimentoPis, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsSaidasCodigoRecolhimentoCofins, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsSaidasAliquota, 0),
                Formatos.FormatarNumerico(this.PisCofinsSaidasAliquotaPis, 2),
                Formatos.FormatarNumerico(this.PisCofinsSaidasAliquotaCofins, 2),
                Formatos.FormatarAlfanumerico(this.PisCofinsSaidasUnidadeMedida, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsSaidasUnidadeMedidaTributavelDiferente, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsSaidasUnidadeMedidaTributavel, 0),
                Formatos.FormatarNumerico(this.PisCofinsSaidasUnidadeMedidaTributavelFatorConversao, 2),
                Formatos.FormatarNumerico(this.PisCofinsSaidasValorUnidadePis, 2),
                Formatos.FormatarNumerico(this.PisCofinsSaidasValorUnidadeCofins, 2),
                Formatos.FormatarAlfanumerico(this.PisCofinsTabelaMarcaGrupo, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsMarcaGrupo, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsPisComIncidenciaCumulativa, 1),
                Formatos.FormatarAlfanumerico(this.PisCofinsCofinsComIncidenciaCumulativa, 1),
                Formatos.FormatarAlfanumerico(this.IcmsEntradasCstCsosn, 0),
                Formatos.FormatarAlfanumerico(this.IcmsSaidasCstCsosn, 0),
                Formatos.FormatarNumerico(this.IcmsAliquota, 2),
                Formatos.FormatarNumerico(this.IpiEntradasCST, 0),
                Formatos.FormatarNumerico(this.IpiSaidasCST, 0), 
                Formatos.FormatarAlfanumerico(this.IpiPeriodicidade, 0),
                Formatos.FormatarNumerico(this.IpiAliquota, 2),
                Formatos.FormatarAlfanumerico(this.SimplesNacionalIncidenciaPisCofins, 0),
                Formatos.FormatarAlfanumerico(this.ExcluirValoresBaseCalculoImportacao, 0),
                Formatos.FormatarAlfanumerico(this.ProdutoSujeiroAoCalculoFUNDEPEC, 0),
                Formatos.FormatarAlfanumerico(this.TipoProdutoFUNDEPEC, 0),
                Formatos.FormatarAlfanumerico(this.CalcularIncentivoPRODEPE, 0),
                Formatos.FormatarAlfanumerico(this.CodigoApuracaoPRODEPE, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsSaidasReducaoBaseCalculo, 0),
                Formatos.FormatarNumerico(this.PisCofinsSaidasPercentualReducaoBaseCalculo, 2),
                Formatos.FormatarNumerico(this.SimplesNacionalIncidenciaPisCofinsTributacao, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsEntradasCodigoRecolhimentoPis, 0),
                Formatos.FormatarAlfanumerico(this.PisCofinsEntradasCodigoRecolhimentoCofins, 0),
                Formatos.FormatarAlfanumerico(this.SubstituicaoTributariaBaseCalculo, 0),
                Formatos.FormatarNumerico(this.SubstituicaoTributariaPercentualMva, 2),
                Formatos.FormatarNumerico(this.SubstituicaoTributariaValorUnitario, 2),
                Formatos.FormatarAlfanumerico(this.IpiCodigoRecolhimento, 0),
                Formatos.FormatarAlfanumerico(this.RSAnexoVaVb, 0),
                Formatos.FormatarAlfanumerico(this.RScodigoAnexoVa, 0),
                Formatos.FormatarAlfanumerico(this.RScodigoAnexoVb, 0),
                Formatos.Delimitador);
        }
    }
}
