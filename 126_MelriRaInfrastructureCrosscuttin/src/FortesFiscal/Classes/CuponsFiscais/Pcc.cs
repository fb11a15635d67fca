/*
 * Builds one PCC line of a fiscal-coupon export. The record is one item with its product,
 * quantity, values, ICMS data, PIS/COFINS data and CSOSN codes. A caller starts from Criar and
 * chains Com methods. Each Com method writes one value into the current instance, and then Build
 * copies every stored value into a fresh instance, which the chain continues on. Several outputs
 * are not stored but worked out when read, from three switches: the tax regime, the Simples
 * Nacional flag and the specific-rate flag. ObterLinha then joins all fields in a fixed order,
 * passing each through a formatting helper.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais
{
    /// <summary>
    /// Implements IRegistro through Tipo and ObterLinha. Instances come only from Criar or from the
    /// Com chain, because both constructors are private.
    /// </summary>
    public class Pcc : IRegistro
    {
        /// <summary>
        /// Kept as the enum and turned into the ICMS code only when TributacaoIcms is read, so it
        /// can be set at any point in the chain before ObterLinha.
        /// </summary>
        Tributacao _tributacao;
        /// <summary>
        /// Only the cumulative and non-cumulative regimes switch on the PIS/COFINS fields; any
        /// other value leaves them blank.
        /// </summary>
        RegimeTributacaoArquivoFortesFiscal _regimeTributario;

        /// <summary>
        /// PIS/COFINS CST codes. Besides being output, each is passed with its natureza code to
        /// pick the nature-of-revenue text.
        /// </summary>
        int _cstCofins;
        int _cstPis;
        int _naturezaReceitaPis;
        int _naturezaReceitaCofins;
        /// <summary>
        /// When true, the CSOSN fields are emitted and the CST A/B fields are blank; when false,
        /// the reverse holds.
        /// </summary>
        bool _simplesNacional;
        int _csta;
        int _cstb;
        int _csosn;
        int _codigoSituacaoTributariaCsosn;
        /// <summary>
        /// Rates are kept as numbers and formatted only when read, unlike ValorCofins and ValorPis,
        /// which are stored already formatted.
        /// </summary>
        decimal _aliquotaCofinsPercentual;
        decimal _aliquotaCofinsReais;
        decimal _aliquotaPisPercentual;
        decimal _aliquotaPisReais;
        /// <summary>
        /// When true, both TipoCalculo fields read "2" and the four rate fields are left out; when
        /// false, TipoCalculo reads "1".
        /// </summary>
        bool _geraAliquotasEspecificas;

        /// <summary>
        /// Example: RegimeCumulativo gives true, so CstPis and the other gated fields are filled. A
        /// regime outside these two gives false, and those fields become empty or default.
        /// </summary>
        bool _geraPisCofins => _regimeTributario == RegimeTributacaoArquivoFortesFiscal.RegimeCumulativo
                                  || _regimeTributario == RegimeTributacaoArquivoFortesFiscal.RegimeNaoCumulativo;

        /// <summary>
        /// Used only by Criar, so every field starts at its type default.
        /// </summary>
        private Pcc() { }

        /// <summary>
        /// Takes every stored value, and Build must pass them in exactly this order. Many
        /// neighbouring parameters share a type (csta, cstb, cstpis and cstcofins are all int), so
        /// swapped arguments would still compile and silently move values between fields.
        /// </summary>
        private Pcc(
            int produto,
            decimal quantidade,
            string unidademedida,
            decimal valorbruto,
            int cfop,
            decimal basecalculo,
            decimal aliquota,
            decimal basecalculocofins,
            decimal basecalculopis,
            int csta,
            int cstb,
            int cstpis,
            int cstcofins,
            int naturezareceitacofins,
            int naturezareceitapis,
            decimal valorcancelamento,
            decimal valordesconto,
            decimal valortotal,
            decimal aliquotacofinspercentual,
            string valorcofins,
            decimal aliquotapispercentual,
            string valorpis,
            decimal acrescimo,
            int codigosituacaotributariacsosn,
            int csosn,
            string codigocontabil,
            Tributacao tributacao,
            RegimeTributacaoArquivoFortesFiscal regimeTributario,
            bool simplesNacional,
            decimal aliquotaCofinsReais,
            decimal aliquotaPisReais,
            bool geraAliquotasEspecificas)
        {
            this.Produto = produto;
            this.Quantidade = quantidade;
            this.UnidadeMedida = unidademedida;
            this.ValorBruto = valorbruto;
            this.Cfop = cfop;
            this.BaseCalculo = basecalculo;
            this.Aliquota = aliquota;
            this.BaseCalculoCofins = basecalculocofins;
            this.BaseCalculoPis = basecalculopis;
            this._csta = csta;
            this._cstb = cstb;
            this._cstPis = cstpis;
            this._cstCofins = cstcofins;
            this._naturezaReceitaCofins = naturezareceitacofins;
            this._naturezaReceitaPis = naturezareceitapis;
            this._tributacao = tributacao;
            this._regimeTributario = regimeTributario;
            this._simplesNacional = simplesNacional;
            this._aliquotaCofinsReais = aliquotaCofinsReais;
            this._aliquotaPisReais = aliquotaPisReais;
            this.ValorCancelamento = valorcancelamento;
            this.ValorDesconto = valordesconto;
            this.ValorTotal = valortotal;
            this._aliquotaCofinsPercentual = aliquotacofinspercentual;
            // valorcofins arrives here as text already formatted by ComValorCofins.
            this.ValorCofins = valorcofins;
            this._aliquotaPisPercentual = aliquotapispercentual;
            this.ValorPis = valorpis;
            this.Acrescimo = acrescimo;
            this._codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
            this._csosn = csosn;
            this.CodigoContabil = codigocontabil;
            this._geraAliquotasEspecificas = geraAliquotasEspecificas;
        }

        /// <summary>
        /// Record identifier, written first in ObterLinha.
        /// </summary>
        public string Tipo => "PCC";
        public int Produto { get; protected set; }
        public decimal Quantidade { get; protected set; }
        public string UnidadeMedida { get; protected set; }
        public decimal ValorBruto { get; protected set; }
        public int Cfop { get; protected set; }
        /// <summary>
        /// Computed on each read from the stored enum by HelperTributacoes.
        /// </summary>
        public string TributacaoIcms => HelperTributacoes.ObterTributacaoCupomFiscal(_tributacao);
        public decimal BaseCalculo { get; protected set; }
        public decimal Aliquota { get; protected set; }
        public decimal BaseCalculoCofins { get; protected set; }
        public decimal BaseCalculoPis { get; protected set; }
        /// <summary>
        /// Uses plain ToString, unlike Cstb, which goes through the left-zero helper with 2.
        /// </summary>
        public string Csta => _simplesNacional ? string.Empty : _csta.ToString();
        public string Cstb => _simplesNacional ? string.Empty : HelperInteger.ToStringLeftZero(_cstb, 2);
        /// <summary>
        /// Blank whenever the regime is outside the two PIS/COFINS regimes, whatever CST was set.
        /// </summary>
        public string CstPis => _geraPisCofins ? HelperInteger.ToStringLeftZero(_cstPis, 2) : string.Empty;
        public string CstCofins => _geraPisCofins ? HelperInteger.ToStringLeftZero(_cstCofins, 2) : string.Empty;
        /// <summary>
        /// Uses both the natureza code and the matching CST, so changing the CST also changes this
        /// field.
        /// </summary>
        public string NaturezaReceitaCofins => _geraPisCofins ? HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaCofins, _cstCofins) : string.Empty;
        public string NaturezaReceitaPis => _geraPisCofins ? HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaPis, _cstPis) : string.Empty;
        public decimal ValorCancelamento { get; protected set; }
        public decimal ValorDesconto { get; protected set; }
        public decimal ValorTotal { get; protected set; }
        /// <summary>
        /// Depends only on the specific-rate flag and not on the regime, so it is output even when
        /// the CST fields are blank.
        /// </summary>
        public string TipoCalculoCofins => _geraAliquotasEspecificas ? "2" : "1";
        /// <summary>
        /// Returns default, which is null for a string, when PIS/COFINS is off or specific rates
        /// are on. ObterLinha hands that value to FormatarAlfanumerico.
        /// </summary>
        public string AliquotaCofinsPercentual => _geraPisCofins && !_geraAliquotasEspecificas ? _aliquotaCofinsPercentual.FormatarCampoValor(2) : default;
        public string AliquotaCofinsReais => _geraPisCofins && !_geraAliquotasEspecificas ? _aliquotaCofinsReais.FormatarCampoValor(2) : default;
        /// <summary>
        /// Filled only by ComValorCofins, already passed through FormatarCampoValor(2), and not
        /// gated by the regime.
        /// </summary>
        public string ValorCofins { get; protected set; }
        public string TipoCalculoPis => _geraAliquotasEspecificas ? "2" : "1";
        public string AliquotaPisPercentual => _geraPisCofins && !_geraAliquotasEspecificas ? _aliquotaPisPercentual.FormatarCampoValor(2) : default;
        public string AliquotaPisReais => _geraPisCofins && !_geraAliquotasEspecificas ? _aliquotaPisReais.FormatarCampoValor(2) : default;
        public string ValorPis { get; protected set; }
        public decimal Acrescimo { get; protected set; }
        /// <summary>
        /// Gated the opposite way to Csta and Cstb: present only under Simples Nacional.
        /// </summary>
        public string CodigoSituacaoTributariaCsosn => _simplesNacional ? _codigoSituacaoTributariaCsosn.ToString() : string.Empty;
        public string Csosn => _simplesNacional ? _csosn.ToString() : string.Empty;
        /// <summary>
        /// Unlike the other values it has a public setter, so it can be changed on an instance
        /// without going through ComCodigoContabil and Build.
        /// </summary>
        public string CodigoContabil { get; set; }

        /// <summary>
        /// Joins the fields in a fixed order with no separator, so each field's position depends on
        /// every helper before it. Reordering a field or changing an argument here shifts all later
        /// fields. Gated properties are evaluated at this moment, so the switch values at call time
        /// decide which fields are filled.
        /// </summary>
        public string ObterLinha()
        {
            var retorno =
                 Tipo +
                 this.Produto.FormatarInteiro() +
                 this.Quantidade.FormatarNumerico(2) +
                 this.UnidadeMedida.FormatarAlfanumerico(6) +
                 this.ValorBruto.FormatarNumerico(2) +
                 this.Cfop.FormatarInteiro() +
                 this.TributacaoIcms.FormatarAlfanumerico(1) +
                 this.BaseCalculo.FormatarNumerico(2) +
                 this.Aliquota.FormatarNumerico(2) +
                 this.BaseCalculoCofins.FormatarNumerico(2) +
                 this.BaseCalculoPis.FormatarNumerico(2) +
                 this.Csta.FormatarAlfanumerico(1) +
                 this.Cstb.FormatarAlfanumerico(2) +
                 this.CstPis.FormatarAlfanumerico(2) +
                 this.CstCofins.FormatarAlfanumerico(2) +
                 this.NaturezaReceitaCofins.FormatarAlfanumerico(3) +
                 this.NaturezaReceitaPis.FormatarAlfanumerico(3) +
                 this.ValorCancelamento.FormatarNumerico(2) +
                 this.ValorDesconto.FormatarNumerico(2) +
                 this.ValorTotal.FormatarNumerico(2) +
                 this.TipoCalculoCofins.FormatarAlfanumerico(1) +
                 this.AliquotaCofinsPercentual.FormatarAlfanumerico(5) +
                 this.AliquotaCofinsReais.FormatarAlfanumerico(5) +
                 this.ValorCofins.FormatarAlfanumerico(15) +
                 this.TipoCalculoPis.FormatarAlfanumerico(1) +
                 this.AliquotaPisPercentual.FormatarAlfanumerico(5) +
                 this.AliquotaPisReais.FormatarAlfanumerico(5) +
                 this.ValorPis.FormatarAlfanumerico(15) +
                 this.Acrescimo.FormatarNumerico(2) +
                 this.CodigoSituacaoTributariaCsosn.FormatarAlfanumerico(1) +
                 this.Csosn.FormatarAlfanumerico(3) +
                 this.CodigoContabil.FormatarAlfanumerico(15);

            return retorno;
        }

        /// <summary>
        /// Copies all stored state, including the private switch fields, into a new instance.
        /// Computed properties are not passed, because they are worked out again from that state.
        /// </summary>
        protected Pcc Build()
        {
            return new Pcc(
                this.Produto,
                this.Quantidade,
                this.UnidadeMedida,
                this.ValorBruto,
                this.Cfop,
                this.BaseCalculo,
                this.Aliquota,
                this.BaseCalculoCofins,
                this.BaseCalculoPis,
                this._csta,
                this._cstb,
                this._cstPis,
                this._cstCofins,
                this._naturezaReceitaCofins,
                this._naturezaReceitaPis,
                this.ValorCancelamento,
                this.ValorDesconto,
                this.ValorTotal,
                this._aliquotaCofinsPercentual,
                this.ValorCofins,
                this._aliquotaPisPercentual,
                this.ValorPis,
                this.Acrescimo,
                this._codigoSituacaoTributariaCsosn,
                this._csosn,
                this.CodigoContabil,
                this._tributacao,
                this._regimeTributario,
                this._simplesNacional,
                this._aliquotaCofinsReais,
                this._aliquotaPisReais,
                this._geraAliquotasEspecificas
            );
        }

        /// <summary>
        /// Entry point of the chain. No Com call is enforced, so unset values stay at their
        /// defaults: null strings, zero numbers and false flags.
        /// </summary>
        public static Pcc Criar() => new Pcc();

        /// <summary>
        /// Every Com method follows this pattern. The value is written into the instance the call
        /// is made on, so that instance changes too, while later calls in the chain change only the
        /// returned copy.
        /// </summary>
        public Pcc ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            this._regimeTributario = regimeTributario;
            return this.Build();
        }

        public Pcc ComTributacao(Tributacao tributacao)
        {
            this._tributacao = tributacao;
            return this.Build();
        }

        public Pcc ComProduto(int produto)
        {
            this.Produto = produto;
            return this.Build();
        }

        public Pcc ComQuantidade(decimal quantidade)
        {
            this.Quantidade = quantidade;
            return this.Build();
        }

        public Pcc ComUnidadeMedida(string unidademedida)
        {
            this.UnidadeMedida = unidademedida;
            return this.Build();
        }

        public Pcc ComValorBruto(decimal valorbruto)
        {
            this.ValorBruto = valorbruto;
            return this.Build();
        }

        public Pcc ComCfop(int cfop)
        {
            this.Cfop = cfop;
            return this.Build();
        }

        public Pcc ComBaseCalculo(decimal basecalculo)
        {
            this.BaseCalculo = basecalculo;
            return this.Build();
        }

        public Pcc ComAliquota(decimal aliquota)
        {
            this.Aliquota = aliquota;
            return this.Build();
        }

        public Pcc ComBaseCalculoCofins(decimal basecalculocofins)
        {
            this.BaseCalculoCofins = basecalculocofins;
            return this.Build();
        }

        public Pcc ComBaseCalculoPis(decimal basecalculopis)
        {
            this.BaseCalculoPis = basecalculopis;
            return this.Build();
        }

        public Pcc ComCsta(int csta)
        {
            this._csta = csta;
            return this.Build();
        }

        public Pcc ComCstb(int cstb)
        {
            this._cstb = cstb;
            return this.Build();
        }

        public Pcc ComCstPis(int cstpis)
        {
            this._cstPis = cstpis;
            return this.Build();
        }

        public Pcc ComCstCofins(int cstcofins)
        {
            this._cstCofins = cstcofins;
            return this.Build();
        }

        public Pcc ComNaturezaReceitaCofins(int naturezareceitacofins)
        {
            this._naturezaReceitaCofins = naturezareceitacofins;
            return this.Build();
        }

        public Pcc ComNaturezaReceitaPis(int naturezareceitapis)
        {
            this._naturezaReceitaPis = naturezareceitapis;
            return this.Build();
        }

        public Pcc ComValorCancelamento(decimal valorcancelamento)
        {
            this.ValorCancelamento = valorcancelamento;
            return this.Build();
        }

        public Pcc ComValorDesconto(decimal valordesconto)
        {
            this.ValorDesconto = valordesconto;
            return this.Build();
        }

        public Pcc ComValorTotal(decimal valortotal)
        {
            this.ValorTotal = valortotal;
            return this.Build();
        }

        public Pcc ComAliquotaCofinsPercentual(decimal aliquotacofinspercentual)
        {
            this._aliquotaCofinsPercentual = aliquotacofinspercentual;
            return this.Build();
        }

        public Pcc ComAliquotaCofinsReais(decimal aliquotacofinsReais)
        {
            this._aliquotaCofinsReais = aliquotacofinsReais;
            return this.Build();
        }

        /// <summary>
        /// Formats the decimal here with FormatarCampoValor(2) and stores the text, so ObterLinha
        /// only passes it through the alphanumeric helper.
        /// </summary>
        public Pcc ComValorCofins(decimal valorcofins)
        {
            this.ValorCofins = valorcofins.FormatarCampoValor(2);
            return this.Build();
        }

        public Pcc ComAliquotaPisPercentual(decimal aliquotapispercentual)
        {
            this._aliquotaPisPercentual = aliquotapispercentual;
            return this.Build();
        }

        public Pcc ComAliquotaPisReais(decimal aliquotapisReais)
        {
            this._aliquotaPisReais = aliquotapisReais;
            return this.Build();
        }

        public Pcc ComValorPis(decimal valorpis)
        {
            this.ValorPis = valorpis.FormatarCampoValor(2);
            return this.Build();
        }

        public Pcc ComAcrescimo(decimal acrescimo)
        {
            this.Acrescimo = acrescimo;
            return this.Build();
        }

        public Pcc ComCodigoSituacaoTributariaCsosn(int codigosituacaotributariacsosn)
        {
            this._codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
            return this.Build();
        }

        public Pcc ComCsosn(int csosn)
        {
            this._csosn = csosn;
            return this.Build();
        }

        public Pcc ComCodigoContabil(string codigocontabil)
        {
            this.CodigoContabil = codigocontabil;
            return this.Build();
        }

        /// <summary>
        /// Decides whether the CST A/B pair or the two CSOSN fields are emitted. The values of the
        /// other pair are kept but written blank.
        /// </summary>
        public Pcc ComSimplesNacional(bool simplesNacional)
        {
            this._simplesNacional = simplesNacional;
            return this.Build();
        }
        /// <summary>
        /// Sets the flag behind both TipoCalculo fields and the four rate fields. Because each Com
        /// call just overwrites, the last call wins.
        /// </summary>
        public Pcc ComRegimeAliquotasEspecificas(bool regimeAliquotasEspecificas)
        {
            this._geraAliquotasEspecificas = regimeAliquotasEspecificas;
            return this.Build();
        }
    }
}
