/*
 * Produces one fixed-layout "PNC" text line per consumer-sale item through a fluent builder. Criar
 * returns an empty instance. Each Com* method writes its value into the current instance, and
 * Build then copies every field into a new Pnc, so the receiver and the result both carry the
 * change and calls can come in any order. Computed getters decide what reaches the line: the tax
 * regime turns the PIS/COFINS columns on or off, the Simples Nacional flag picks the CST or the
 * CSOSN columns, and the specific-rates flag blanks the rate and value columns. ObterLinha reads
 * them all in a fixed order and concatenates the formatted pieces.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor
{
    /// <summary>
    /// Implements IRegistro: Tipo supplies the record prefix and ObterLinha the whole line.
    /// </summary>
    public class Pnc : Interfaces.IRegistro
    {
        /// <summary>
        /// Read only through _geraPisCofins, and holds the enum's default value until
        /// ComRegimeTributario is called.
        /// </summary>
        private RegimeTributacaoArquivoFortesFiscal _regimeTributario;
        /// <summary>
        /// Both CSTs serve twice: as two-digit columns and as the second argument to the
        /// nature-of-revenue lookup.
        /// </summary>
        private Int32 _cstCofins;
        private Int32 _cstPis;
        /// <summary>
        /// A value of 0 means no nature code, and the matching Natureza getter then returns an
        /// empty string.
        /// </summary>
        private Int32 _naturezaReceitaPis;
        private Int32 _naturezaReceitaCofins;
        /// <summary>
        /// True fills CodigoSituacaoTributariaCsosn and Csosn instead of Csta and Cstb, and makes
        /// TributacaoIcms look up _csosn instead of _cstb.
        /// </summary>
        private bool _simplesNacional;
        private Int32 _csta;
        private Int32 _cstb;
        private Int32 _csosn;
        private Int32 _codigoSituacaoTributariaCsosn;
        /// <summary>
        /// Rates and amounts are stored raw and formatted only when read, and only while PIS/COFINS
        /// applies and specific rates are off.
        /// </summary>
        private decimal _aliquotaCofinsPercentual;
        private decimal _aliquotaCofinsReais;
        private decimal _aliquotaPisPercentual;
        private decimal _aliquotaPisReais;
        private decimal _valorCofins;
        private decimal _valorPis;
        /// <summary>
        /// When true, both TipoCalculo getters return "2" and every PIS/COFINS rate and value
        /// getter returns null.
        /// </summary>
        private bool _geraAliquotasEspecificas;
        
        /// <summary>
        /// True only for LucroPresumido and LucroReal; any other regime blanks CstCofins, CstPis,
        /// both nature columns and the rate/value columns.
        /// </summary>
        private bool _geraPisCofins
        {
            get
            {
                return _regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroPresumido || _regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroReal;
            }
        }

        /// <summary>
        /// Private so that instances start from Criar, with every field at its default (zero, false
        /// or null).
        /// </summary>
        private Pnc() { }
        /// <summary>
        /// Called only by Build to copy the whole state. The parameter order differs from the field
        /// order (aliquotaCofinsReais and aliquotaPisReais come near the end), so a new field must
        /// go into this signature and the Build call at matching positions.
        /// </summary>
        private Pnc(RegimeTributacaoArquivoFortesFiscal regimeTributario, Int32 cstCofins, Int32 cstPis, Int32 naturezaReceitaPis, Int32 naturezaReceitaCofins, bool simplesNacional, Int32 csta, Int32 cstb, Int32 csosn, Int32 codigoSituacaoTributariaCsosn, Int32 produto, Int32 cfop, String unidadeMedida, decimal quantidade, decimal baseCalculoIcms, decimal aliquota, decimal baseCalculoCofins, decimal baseCalculoPis, decimal aliquotaCofinsPercentual, decimal valorCofins, decimal aliquotaPisPercentual, decimal valorPis, decimal valorBruto, decimal valorDesconto, decimal frete, decimal seguro, decimal outrasDespesas, decimal aliquotaCofinsReais, decimal aliquotaPisReais, bool geraAliquotasEspecificas)
        {
            _regimeTributario = regimeTributario;
            _cstCofins = cstCofins;
            _cstPis = cstPis;
            _naturezaReceitaPis = naturezaReceitaPis;
            _naturezaReceitaCofins = naturezaReceitaCofins;
            _simplesNacional = simplesNacional;
            _csta = csta;
            _cstb = cstb;
            _csosn = csosn;
            _codigoSituacaoTributariaCsosn = codigoSituacaoTributariaCsosn;
            Produto = produto;
            Cfop = cfop;
            UnidadeMedida = unidadeMedida;
            Quantidade = quantidade;
            BaseCalculoIcms = baseCalculoIcms;
            Aliquota = aliquota;
            BaseCalculoCofins = baseCalculoCofins;
            BaseCalculoPis = baseCalculoPis;
            _aliquotaCofinsPercentual = aliquotaCofinsPercentual;
            _valorCofins = valorCofins;
            _aliquotaPisPercentual = aliquotaPisPercentual;
            _aliquotaCofinsReais = aliquotaCofinsReais;
            _aliquotaPisReais = aliquotaPisReais;
            _valorPis = valorPis;
            ValorBruto = valorBruto;
            ValorDesconto = valorDesconto;
            Frete = frete;
            Seguro = seguro;
            OutrasDespesas = outrasDespesas;
            _geraAliquotasEspecificas = geraAliquotasEspecificas;
        }

        public String Tipo
        {
            // Fixed prefix that starts every line this class produces.
            get { return "PNC"; }
        }

        public Int32 Produto { get; protected set; }

        public Int32 Cfop { get; protected set; }

        /// <summary>
        /// Empty under Simples Nacional; otherwise a plain ToString with no padding, so 0 gives "0"
        /// and 12 gives "12".
        /// </summary>
        public String Csta
        {
            get
            {
                if (_simplesNacional)
                    return String.Empty;

                return _csta.ToString();
            }
        }

        /// <summary>
        /// Empty under Simples Nacional; otherwise padded through the ToStringLeftZero helper with
        /// length 2.
        /// </summary>
        public String Cstb
        {
            get
            {
                if (_simplesNacional)
                    return String.Empty;

                return _cstb.ToStringLeftZero(2);
            }
        }

        public String UnidadeMedida { get; protected set; }

        public decimal Quantidade { get; protected set; }

        /// <summary>
        /// Freight and insurance are left out of the total: ValorBruto 100, ValorDesconto 10,
        /// OutrasDespesas 5 and Frete 8 give 100 - 10 + 5 = 95.
        /// </summary>
        public decimal ValorTotal
        {
            get { return ValorBruto - ValorDesconto + OutrasDespesas; }
        }

        /// <summary>
        /// Same helper in both branches, fed the CSOSN under Simples Nacional and CST B otherwise.
        /// </summary>
        public String TributacaoIcms
        {
            get
            {
                if(_simplesNacional)
                    return HelperTributacoes.ObterTributacaoIcms(_csosn);

                return HelperTributacoes.ObterTributacaoIcms(_cstb);
            }
        }

        public decimal BaseCalculoIcms { get; protected set; }

        public decimal Aliquota { get; protected set; }

        public decimal BaseCalculoCofins { get; protected set; }

        public decimal BaseCalculoPis { get; protected set; }

        /// <summary>
        /// The "00" format pads to at least two digits, so 1 becomes "01" and 50 stays "50"; empty
        /// when the regime does not generate PIS/COFINS.
        /// </summary>
        public String CstCofins
        {
            get
            {
                if (!_geraPisCofins)
                    return String.Empty;

                return _cstCofins.ToString("00");
            }
        }

        public String CstPis
        {
            get
            {
                if (!_geraPisCofins)
                    return String.Empty;

                return _cstPis.ToString("00");
            }
        }

        /// <summary>
        /// Blank when PIS/COFINS is off or no nature code was set. Otherwise the helper maps the
        /// code together with _cstCofins, so changing the CST can change this column.
        /// </summary>
        public String NaturezaReceitaCofins
        {
            get
            {
                if (!_geraPisCofins || _naturezaReceitaCofins == 0)
                    return String.Empty;

                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaCofins, _cstCofins);
            }
        }

        public String NaturezaReceitaPis
        {
            get
            {
                if (!_geraPisCofins || _naturezaReceitaPis == 0)
                    return String.Empty;

                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaPis, _cstPis);
            }
        }

        /// <summary>
        /// "2" when specific rates are on, else "1". It ignores the regime, so this column is
        /// filled even when the CST columns are empty.
        /// </summary>
        public String TipoCalculoCofins
        {
            get { return (_geraAliquotasEspecificas ? "2" : "1"); }
        }

        /// <summary>
        /// Returns null, not String.Empty as the CST getters do, when PIS/COFINS is off or specific
        /// rates are on; otherwise the stored rate goes through FormatarNumerico with 2.
        /// </summary>
        public String AliquotaCofinsPercentual
        {
            get
            {
                if (!_geraPisCofins || _geraAliquotasEspecificas)
                    return null;

                return Formatos.FormatarNumerico(_aliquotaCofinsPercentual, 2);
            }
        }

        /// <summary>
        /// Same condition as the percentage, so with specific rates on the per-unit rate is null as
        /// well.
        /// </summary>
        public String AliquotaCofinsReais
        {
            get { return (!_geraPisCofins || _geraAliquotasEspecificas) ? null : Formatos.FormatarNumerico(_aliquotaCofinsReais, 2); }
        }

        public String ValorCofins
        {
            get { return (!_geraPisCofins || _geraAliquotasEspecificas) ? null : Formatos.FormatarNumerico(_valorCofins, 2); }
        }

        public String TipoCalculoPis
        {
            get { return (_geraAliquotasEspecificas ? "2" : "1"); }
        }

        /// <summary>
        /// Mirrors the COFINS block above with the PIS fields, and the two blocks share the same
        /// conditions.
        /// </summary>
        public String AliquotaPisPercentual
        {
            get
            {
                if (!_geraPisCofins || _geraAliquotasEspecificas)
                    return null;

                return Formatos.FormatarNumerico(_aliquotaPisPercentual, 2);
            }
        }

        public String AliquotaPisReais
        {
            get { return (!_geraPisCofins || _geraAliquotasEspecificas) ? null : Formatos.FormatarNumerico(_aliquotaPisReais, 2); }
        }

        public String ValorPis
        {
            get { return (!_geraPisCofins || _geraAliquotasEspecificas) ? null : Formatos.FormatarNumerico(_valorPis, 2); }
        }

        public decimal ValorBruto { get; protected set; }

        public decimal ValorDesconto { get; protected set; }

        public decimal Frete { get; protected set; }

        public decimal Seguro { get; protected set; }

        /// <summary>
        /// Filled only under Simples Nacional, unpadded, so 1 gives "1".
        /// </summary>
        public String CodigoSituacaoTributariaCsosn
        {
            get
            {
                if(!_simplesNacional)
                    return String.Empty;

                return _codigoSituacaoTributariaCsosn.ToString();
            }
        }

        /// <summary>
        /// Filled only under Simples Nacional, padded through ToStringLeftZero with length 3.
        /// </summary>
        public String Csosn
        {
            get
            {
                if(!_simplesNacional)
                    return String.Empty;

                return _csosn.ToStringLeftZero(3);
            }
        }

        public decimal OutrasDespesas { get; protected set; }

        /// <summary>
        /// The concatenation order defines the column layout, so inserting or moving a piece shifts
        /// every later column. Every getter is evaluated on each call, so the line reflects the
        /// flags as they are now. Integers go through FormatarInteiro, decimals through
        /// FormatarNumerico with 2, and text through FormatarAlfanumerico with a per-column size
        /// argument.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo
                + Formatos.FormatarInteiro(Produto)
                + Formatos.FormatarInteiro(Cfop)
                + Formatos.FormatarAlfanumerico(Csta, 1)
                + Formatos.FormatarAlfanumerico(Cstb, 2)
                + Formatos.FormatarAlfanumerico(UnidadeMedida, 6)
                + Formatos.FormatarNumerico(Quantidade, 2)
                + Formatos.FormatarNumerico(ValorTotal, 2)
                + Formatos.FormatarAlfanumerico(TributacaoIcms, 1)
                + Formatos.FormatarNumerico(BaseCalculoIcms, 2)
                + Formatos.FormatarNumerico(Aliquota, 2)
                + Formatos.FormatarNumerico(BaseCalculoCofins, 2)
                + Formatos.FormatarNumerico(BaseCalculoPis, 2)
                + Formatos.FormatarAlfanumerico(CstCofins, 2)
                + Formatos.FormatarAlfanumerico(CstPis, 2)
                + Formatos.FormatarAlfanumerico(NaturezaReceitaCofins, 3)
                + Formatos.FormatarAlfanumerico(NaturezaReceitaPis, 3)
                + Formatos.FormatarAlfanumerico(TipoCalculoCofins, 1)
                + Formatos.FormatarAlfanumerico(AliquotaCofinsPercentual, 5)
                + Formatos.FormatarAlfanumerico(AliquotaCofinsReais, 5)
                + Formatos.FormatarAlfanumerico(ValorCofins, 15)
                + Formatos.FormatarAlfanumerico(TipoCalculoPis, 1)
                + Formatos.FormatarAlfanumerico(AliquotaPisPercentual, 5)
                + Formatos.FormatarAlfanumerico(AliquotaPisReais, 5)
                + Formatos.FormatarAlfanumerico(ValorPis, 15)
                + Formatos.FormatarNumerico(ValorBruto, 2)
                + Formatos.FormatarNumerico(ValorDesconto, 2)
                + Formatos.FormatarNumerico(Frete, 2)
                + Formatos.FormatarNumerico(Seguro, 2)
                + Formatos.FormatarAlfanumerico(CodigoSituacaoTributariaCsosn, 1)
                + Formatos.FormatarAlfanumerico(Csosn, 3)
                + Formatos.FormatarNumerico(OutrasDespesas, 2);
        }

        /// <summary>
        /// Copies every field into a new instance. A field left out of this call would reset to its
        /// default in every builder result.
        /// </summary>
        private Pnc Build()
        {
            return new Pnc(_regimeTributario, _cstCofins, _cstPis, _naturezaReceitaPis, _naturezaReceitaCofins, _simplesNacional, _csta, _cstb, _csosn, _codigoSituacaoTributariaCsosn, Produto, Cfop, UnidadeMedida, Quantidade, BaseCalculoIcms, Aliquota, BaseCalculoCofins, BaseCalculoPis, _aliquotaCofinsPercentual, _valorCofins, _aliquotaPisPercentual, _valorPis, ValorBruto, ValorDesconto, Frete, Seguro, OutrasDespesas, _aliquotaCofinsReais, _aliquotaPisReais, _geraAliquotasEspecificas);
        }

        /// <summary>
        /// Entry point for the chain of Com* calls.
        /// </summary>
        public static Pnc Criar()
        {
            return new Pnc();
        }

        /// <summary>
        /// Like every Com* method, sets the value on this instance and then returns a copy, so the
        /// instance it was called on changes too.
        /// </summary>
        public Pnc ComProduto(Int32 produto)
        {
            Produto = produto;
            return Build();
        }

        public Pnc ComCfop(Int32 cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Pnc ComCsta(Int32 csta)
        {
            _csta = csta;
            return Build();
        }

        public Pnc ComCstb(Int32 cstb)
        {
            _cstb = cstb;
            return Build();
        }

        public Pnc ComUnidadeMedida(String unidademedida)
        {
            UnidadeMedida = unidademedida;
            return Build();
        }

        public Pnc ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Pnc ComBaseCalculoIcms(decimal basecalculoicms)
        {
            BaseCalculoIcms = basecalculoicms;
            return Build();
        }

        public Pnc ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        public Pnc ComBaseCalculoCofins(decimal basecalculocofins)
        {
            BaseCalculoCofins = basecalculocofins;
            return Build();
        }

        public Pnc ComBaseCalculoPis(decimal basecalculopis)
        {
            BaseCalculoPis = basecalculopis;
            return Build();
        }

        /// <summary>
        /// The CST also feeds NaturezaReceitaCofins, but that lookup runs at read time, so
        /// ComCstCofins and ComNaturezaReceitaCofins can come in either order.
        /// </summary>
        public Pnc ComCstCofins(Int32 cstcofins)
        {
            _cstCofins = cstcofins;
            return Build();
        }

        public Pnc ComCstPis(Int32 cstpis)
        {
            _cstPis = cstpis;
            return Build();
        }

        public Pnc ComNaturezaReceitaCofins(Int32 naturezareceitacofins)
        {
            _naturezaReceitaCofins = naturezareceitacofins;
            return Build();
        }

        public Pnc ComNaturezaReceitaPis(Int32 naturezareceitapis)
        {
            _naturezaReceitaPis = naturezareceitapis;
            return Build();
        }

        public Pnc ComAliquotaCofinsPercentual(decimal aliquotacofinspercentual)
        {
            _aliquotaCofinsPercentual = aliquotacofinspercentual;
            return Build();
        }

        public Pnc ComAliquotaCofinsReais(decimal aliquotacofinsReais)
        {
            _aliquotaCofinsReais = aliquotacofinsReais;
            return Build();
        }

        public Pnc ComValorCofins(decimal valorcofins)
        {
            _valorCofins = valorcofins;
            return Build();
        }

        public Pnc ComAliquotaPisPercentual(decimal aliquotapispercentual)
        {
            _aliquotaPisPercentual = aliquotapispercentual;
            return Build();
        }

        public Pnc ComAliquotaPisReais(decimal aliquotapisReais)
        {
            _aliquotaPisReais = aliquotapisReais;
            return Build();
        }

        public Pnc ComValorPis(decimal valorpis)
        {
            _valorPis = valorpis;
            return Build();
        }

        public Pnc ComValorBruto(decimal valorbruto)
        {
            ValorBruto = valorbruto;
            return Build();
        }

        public Pnc ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }

        public Pnc ComFrete(decimal frete)
        {
            Frete = frete;
            return Build();
        }

        public Pnc ComSeguro(decimal seguro)
        {
            Seguro = seguro;
            return Build();
        }

        public Pnc ComCodigoSituacaoTributariaCsosn(Int32 codigosituacaotributariacsosn)
        {
            _codigoSituacaoTributariaCsosn = codigosituacaotributariacsosn;
            return Build();
        }

        public Pnc ComCsosn(Int32 csosn)
        {
            _csosn = csosn;
            return Build();
        }

        public Pnc ComOutrasDespesas(decimal outrasdespesas)
        {
            OutrasDespesas = outrasdespesas;
            return Build();
        }

        /// <summary>
        /// Only LucroPresumido and LucroReal turn on the PIS/COFINS columns.
        /// </summary>
        public Pnc ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            _regimeTributario = regimeTributario;
            return Build();
        }

        /// <summary>
        /// Decides which pair, CST or CSOSN, is filled; the other pair stays empty.
        /// </summary>
        public Pnc ComSimplesNacional(bool simplesNacional)
        {
            _simplesNacional = simplesNacional;
            return Build();
        }

        /// <summary>
        /// Stored as _geraAliquotasEspecificas; true switches both TipoCalculo columns to "2" and
        /// nulls the rate and value columns.
        /// </summary>
        public Pnc ComRegimeAliquotasEspecificas(bool regimeAliquotasEspecificas)
        {
            _geraAliquotasEspecificas = regimeAliquotasEspecificas;
            return Build();
        }
    }
}
