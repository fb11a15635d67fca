/*
 * Builds one SVC record of the Fortes Fiscal export: a fixed-layout text line for a service item
 * with its ISS, PIS/COFINS and INSS amounts. Callers start from Criar, set values through the Com
 * methods in any order, and call ObterLinha on the last object returned. Each Com method first
 * writes its value onto the current instance, and then Build copies every field, public and
 * private, into a new Svc. So the chain returns a fresh object, while the object it was called on
 * also keeps the change. Tributacao, the CST and natureza-receita columns and the INSS additional
 * total are not stored: they are computed when read, from the private fields and the tax regime.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor
{
    /// <summary>
    /// ObterLinha output depends on every value set through the Com methods. Any value left unset
    /// keeps its type default: null strings, zero decimals and ints, and the default enum members.
    /// </summary>
    public class Svc : IRegistro
    {
        /// <summary>
        /// The company municipality code is used only as an input to
        /// HelperTributacoes.ObterTributacaoIss when Tributacao is read. It is never written as its
        /// own column.
        /// </summary>
        private int _municipioEmpresa;
        private NaturezaTributacaoIss _naturezaTributacaoIss;
        private TipoTributacaoIss _tipoTributacaoIss;
        /// <summary>
        /// The regime decides, through _gerarPisCofins, whether the CST and natureza-receita
        /// columns get values.
        /// </summary>
        private RegimeTributacaoArquivoFortesFiscal _regimeTributario;
        /// <summary>
        /// CST and natureza-receita codes are kept as raw ints and only turned into text by the
        /// matching string properties. This is why the regime check applies at output time and not
        /// when the value is set.
        /// </summary>
        private int _cstCofins;
        private int _cstPis;
        private int _naturezaReceitaPis;
        private int _naturezaReceitaCofins;
        /// <summary>
        /// True only for LucroReal or LucroPresumido. Any other regime blanks the CST and
        /// natureza-receita columns, including whatever the enum's default member is when
        /// ComRegimeTributario is never called. The COFINS and PIS base amounts are not gated and
        /// are written either way.
        /// </summary>
        private bool _gerarPisCofins => _regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroReal || _regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroPresumido;

        /// <summary>
        /// Reachable only through Criar; it gives an all-default record to start a chain.
        /// </summary>
        private Svc()
        {
        }

        /// <summary>
        /// Private full constructor used only by Build. The parameters are positional and many
        /// share the decimal type, so the argument order in Build must match this list exactly. A
        /// swap compiles without error but puts values in the wrong fields.
        /// </summary>
        private Svc(string servico, decimal valorservico, decimal basecalculo, decimal aliquota, decimal imposto,
                   int cstcofins, decimal basecalculocofins, int naturezareceitacofins, int cstpis, decimal basecalculopis, int naturezareceitapis,
                   decimal basecalculoinss, decimal aliquotainss, decimal inssretido, decimal inssretidosubcontratados,
                   decimal inssservicoprestadoseguradoespecial15anos, decimal aliquotaservicoprestadoseguradoespecial15anos, decimal valoradicionalservicoprestadoseguradoespecial15anos,
                   decimal inssservicoprestadoseguradoespecial20anos, decimal aliquotaservicoprestadoseguradoespecial20anos, decimal valoradicionalservicoprestadoseguradoespecial20anos,
                   decimal inssservicoprestadoseguradoespecial25anos, decimal aliquotaservicoprestadoseguradoespecial25anos, decimal valoradicionalservicoprestadoseguradoespecial25anos,
                   decimal valorprincipalnaoretidoprocessoadministrativojudicial, decimal valoradicionalnaoretidoprocessoadministrativojudicial, string codigocontabil, string atividade, int municipioEmpresa, NaturezaTributacaoIss naturezaTributacaoIss, TipoTributacaoIss tipoTributacaoIss,
                   RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            _municipioEmpresa = municipioEmpresa;
            _naturezaTributacaoIss = naturezaTributacaoIss;
            _tipoTributacaoIss = tipoTributacaoIss;
            _regimeTributario = regimeTributario;
            Servico = servico;
            ValorServico = valorservico;
            BaseCalculo = basecalculo;
            Aliquota = aliquota;
            Imposto = imposto;
            _cstCofins = cstcofins;
            BaseCalculoCofins = basecalculocofins;
            _naturezaReceitaCofins = naturezareceitacofins;
            _cstPis = cstpis;
            BaseCalculoPis = basecalculopis;
            _naturezaReceitaPis = naturezareceitapis;
            BaseCalculoInss = basecalculoinss;
            AliquotaInss = aliquotainss;
            InssRetido = inssretido;
            InssRetidoSubcontratados = inssretidosubcontratados;
            InssServicoPrestadoSeguradoEspecial15Anos = inssservicoprestadoseguradoespecial15anos;
            AliquotaServicoPrestadoSeguradoEspecial15Anos = aliquotaservicoprestadoseguradoespecial15anos;
            ValorAdicionalServicoPrestadoSeguradoEspecial15Anos = valoradicionalservicoprestadoseguradoespecial15anos;
            InssServicoPrestadoSeguradoEspecial20Anos = inssservicoprestadoseguradoespecial20anos;
            AliquotaServicoPrestadoSeguradoEspecial20Anos = aliquotaservicoprestadoseguradoespecial20anos;
            ValorAdicionalServicoPrestadoSeguradoEspecial20Anos = valoradicionalservicoprestadoseguradoespecial20anos;
            InssServicoPrestadoSeguradoEspecial25Anos = inssservicoprestadoseguradoespecial25anos;
            AliquotaServicoPrestadoSeguradoEspecial25Anos = aliquotaservicoprestadoseguradoespecial25anos;
            ValorAdicionalServicoPrestadoSeguradoEspecial25Anos = valoradicionalservicoprestadoseguradoespecial25anos;
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            CodigoContabil = codigocontabil;
            Atividade = atividade;
        }

        /// <summary>
        /// Record type tag that opens every line this class produces.
        /// </summary>
        public string Tipo => "SVC";
        public string Servico { get; protected set; }
        public decimal ValorServico { get; protected set; }
        /// <summary>
        /// Recomputed on every read from the three ISS-related private fields. It reflects the
        /// latest ComTipoTributacaoIss, ComNaturezaTributacaoIss and ComMunicipioEmpresa values,
        /// whatever order they were called in.
        /// </summary>
        public string Tributacao => HelperTributacoes.ObterTributacaoIss(_tipoTributacaoIss, _naturezaTributacaoIss, _municipioEmpresa);
        public decimal BaseCalculo { get; protected set; }
        public decimal Aliquota { get; protected set; }
        public decimal Imposto { get; protected set; }
        /// <summary>
        /// When PIS/COFINS applies, passes the stored CST through ToStringLeftZero with width 2;
        /// otherwise returns an empty string.
        /// </summary>
        public string CstCofins => _gerarPisCofins ? _cstCofins.ToStringLeftZero(2) : string.Empty;
        public decimal BaseCalculoCofins { get; protected set; }
        /// <summary>
        /// Empty when PIS/COFINS does not apply or when the stored code is 0. Otherwise
        /// HelperNaturezaReceita receives both the natureza code and the COFINS CST, so the result
        /// can depend on both setters.
        /// </summary>
        public string NaturezaReceitaCofins => !_gerarPisCofins || _naturezaReceitaCofins == 0 ? string.Empty : HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaCofins, _cstCofins);
        /// <summary>
        /// Follows the same rule as CstCofins, but yields null rather than an empty string when
        /// PIS/COFINS does not apply.
        /// </summary>
        public string CstPis => _gerarPisCofins ? _cstPis.ToStringLeftZero(2) : null;
        public decimal BaseCalculoPis { get; protected set; }
        /// <summary>
        /// Mirrors NaturezaReceitaCofins, using the PIS natureza code and the PIS CST.
        /// </summary>
        public string NaturezaReceitaPis => !_gerarPisCofins || _naturezaReceitaPis == 0 ? string.Empty : HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaPis, _cstPis);
        public decimal BaseCalculoInss { get; protected set; }
        public decimal AliquotaInss { get; protected set; }
        public decimal InssRetido { get; protected set; }
        public decimal InssRetidoSubcontratados { get; protected set; }
        public decimal InssServicoPrestadoSeguradoEspecial15Anos { get; protected set; }
        public decimal AliquotaServicoPrestadoSeguradoEspecial15Anos { get; protected set; }
        public decimal ValorAdicionalServicoPrestadoSeguradoEspecial15Anos { get; protected set; }
        public decimal InssServicoPrestadoSeguradoEspecial20Anos { get; protected set; }
        public decimal AliquotaServicoPrestadoSeguradoEspecial20Anos { get; protected set; }
        public decimal ValorAdicionalServicoPrestadoSeguradoEspecial20Anos { get; protected set; }
        public decimal InssServicoPrestadoSeguradoEspecial25Anos { get; protected set; }
        public decimal AliquotaServicoPrestadoSeguradoEspecial25Anos { get; protected set; }
        public decimal ValorAdicionalServicoPrestadoSeguradoEspecial25Anos { get; protected set; }
        /// <summary>
        /// Derived sum of the three special-insured additional values, for example 10.00 + 5.50 + 0
        /// = 15.50. It has no setter and fills its own column right after the 25-year fields.
        /// </summary>
        public decimal ValorAdicionalInss => ValorAdicionalServicoPrestadoSeguradoEspecial15Anos + ValorAdicionalServicoPrestadoSeguradoEspecial20Anos + ValorAdicionalServicoPrestadoSeguradoEspecial25Anos;
        public decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }
        public decimal ValorAdicionalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }
        public string CodigoContabil { get; protected set; }
        public string Atividade { get; protected set; }

        /// <summary>
        /// Concatenates the tag and every field in the layout's fixed order, with no separators.
        /// Text fields get explicit widths (6, 2, 2, 3, 2, 3, 15, 9 in order), and every numeric
        /// field is passed 2. Reordering or removing a term shifts every later column. The computed
        /// properties are evaluated here, so the regime and ISS settings take effect only at this
        /// point.
        /// </summary>
        public string ObterLinha()
        {
            return
                Tipo +
                Formatos.FormatarAlfanumerico(Servico, 6) +
                Formatos.FormatarNumerico(ValorServico, 2) +
                Formatos.FormatarAlfanumerico(Tributacao, 2) +
                Formatos.FormatarNumerico(BaseCalculo, 2) +
                Formatos.FormatarNumerico(Aliquota, 2) +
                Formatos.FormatarNumerico(Imposto, 2) +
                Formatos.FormatarAlfanumerico(CstCofins, 2) +
                Formatos.FormatarNumerico(BaseCalculoCofins, 2) +
                Formatos.FormatarAlfanumerico(NaturezaReceitaCofins, 3) +
                Formatos.FormatarAlfanumerico(CstPis, 2) +
                Formatos.FormatarNumerico(BaseCalculoPis, 2) +
                Formatos.FormatarAlfanumerico(NaturezaReceitaPis, 3) +
                Formatos.FormatarNumerico(BaseCalculoInss, 2) +
                Formatos.FormatarNumerico(AliquotaInss, 2) +
                Formatos.FormatarNumerico(InssRetido, 2) +
                Formatos.FormatarNumerico(InssRetidoSubcontratados, 2) +
                Formatos.FormatarNumerico(InssServicoPrestadoSeguradoEspecial15Anos, 2) +
                Formatos.FormatarNumerico(AliquotaServicoPrestadoSeguradoEspecial15Anos, 2) +
                Formatos.FormatarNumerico(ValorAdicionalServicoPrestadoSeguradoEspecial15Anos, 2) +
                Formatos.FormatarNumerico(InssServicoPrestadoSeguradoEspecial20Anos, 2) +
                Formatos.FormatarNumerico(AliquotaServicoPrestadoSeguradoEspecial20Anos, 2) +
                Formatos.FormatarNumerico(ValorAdicionalServicoPrestadoSeguradoEspecial20Anos, 2) +
                Formatos.FormatarNumerico(InssServicoPrestadoSeguradoEspecial25Anos, 2) +
                Formatos.FormatarNumerico(AliquotaServicoPrestadoSeguradoEspecial25Anos, 2) +
                Formatos.FormatarNumerico(ValorAdicionalServicoPrestadoSeguradoEspecial25Anos, 2) +
                Formatos.FormatarNumerico(ValorAdicionalInss, 2) +
                Formatos.FormatarNumerico(ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, 2) +
                Formatos.FormatarNumerico(ValorAdicionalNaoRetidoProcessoAdministrativoJudicial, 2) +
                Formatos.FormatarAlfanumerico(CodigoContabil, 15) +
                Formatos.FormatarAlfanumerico(Atividade, 9);
        }

        /// <summary>
        /// Copies the current state into a new instance through the positional constructor. The
        /// private fields (CSTs, natureza codes, municipality, ISS enums, regime) are passed too,
        /// so they survive every step of the chain.
        /// </summary>
        protected Svc Build()
        {
            return new Svc(Servico, ValorServico, BaseCalculo, Aliquota, Imposto,
                           _cstCofins, BaseCalculoCofins, _naturezaReceitaCofins, _cstPis, BaseCalculoPis, _naturezaReceitaPis,
                           BaseCalculoInss, AliquotaInss, InssRetido, InssRetidoSubcontratados,
                           InssServicoPrestadoSeguradoEspecial15Anos, AliquotaServicoPrestadoSeguradoEspecial15Anos, ValorAdicionalServicoPrestadoSeguradoEspecial15Anos,
                           InssServicoPrestadoSeguradoEspecial20Anos, AliquotaServicoPrestadoSeguradoEspecial20Anos, ValorAdicionalServicoPrestadoSeguradoEspecial20Anos,
                           InssServicoPrestadoSeguradoEspecial25Anos, AliquotaServicoPrestadoSeguradoEspecial25Anos, ValorAdicionalServicoPrestadoSeguradoEspecial25Anos,
                           ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, ValorAdicionalNaoRetidoProcessoAdministrativoJudicial, CodigoContabil, Atividade, _municipioEmpresa, _naturezaTributacaoIss, _tipoTributacaoIss, _regimeTributario);
        }

        /// <summary>
        /// Entry point of the chain; returns an instance holding only default values.
        /// </summary>
        public static Svc Criar()
        {
            return new Svc();
        }

        /// <summary>
        /// Like every Com method, this assigns on the instance it is called on and then returns a
        /// Build copy. Code that kept a reference to an earlier object in the chain sees that
        /// object changed as well.
        /// </summary>
        public Svc ComServico(string servico)
        {
            Servico = servico;
            return Build();
        }

        public Svc ComValorServico(decimal valorservico)
        {
            ValorServico = valorservico;
            return Build();
        }

        public Svc ComBaseCalculo(decimal basecalculo)
        {
            BaseCalculo = basecalculo;
            return Build();
        }

        public Svc ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        public Svc ComImposto(decimal imposto)
        {
            Imposto = imposto;
            return Build();
        }

        /// <summary>
        /// Stores the raw CST. It is formatted and regime-checked only in CstCofins, and
        /// NaturezaReceitaCofins uses it again.
        /// </summary>
        public Svc ComCstCofins(int cstcofins)
        { 
            _cstCofins = cstcofins;
            return Build();
        }

        public Svc ComBaseCalculoCofins(decimal basecalculocofins)
        {
            BaseCalculoCofins = basecalculocofins;
            return Build();
        }

        /// <summary>
        /// A value of 0 means no code, and NaturezaReceitaCofins then writes empty.
        /// </summary>
        public Svc ComNaturezaReceitaCofins(int naturezareceitacofins)
        {
            _naturezaReceitaCofins = naturezareceitacofins;
            return Build();
        }

        /// <summary>
        /// Stores the raw PIS CST, which CstPis formats and NaturezaReceitaPis uses alongside the
        /// PIS natureza code.
        /// </summary>
        public Svc ComCstPis(int cstpis)
        {
            _cstPis = cstpis;
            return Build();
        }

        public Svc ComBaseCalculoPis(decimal basecalculopis)
        {
            BaseCalculoPis = basecalculopis;
            return Build();
        }

        /// <summary>
        /// A value of 0 leaves NaturezaReceitaPis empty.
        /// </summary>
        public Svc ComNaturezaReceitaPis(int naturezareceitapis)
        {
            _naturezaReceitaPis = naturezareceitapis;
            return Build();
        }

        public Svc ComBaseCalculoInss(decimal basecalculoinss)
        {
            BaseCalculoInss = basecalculoinss;
            return Build();
        }

        public Svc ComAliquotaInss(decimal aliquotainss)
        {
            AliquotaInss = aliquotainss;
            return Build();
        }

        public Svc ComInssRetido(decimal inssretido)
        {
            InssRetido = inssretido;
            return Build();
        }

        public Svc ComInssRetidoSubcontratados(decimal inssretidosubcontratados)
        {
            InssRetidoSubcontratados = inssretidosubcontratados;
            return Build();
        }

        public Svc ComInssServicoPrestadoSeguradoEspecial15Anos(decimal inssservicoprestadoseguradoespecial15anos)
        {
            InssServicoPrestadoSeguradoEspecial15Anos = inssservicoprestadoseguradoespecial15anos;
            return Build();
        }

        public Svc ComAliquotaServicoPrestadoSeguradoEspecial15Anos(decimal aliquotaservicoprestadoseguradoespecial15anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial15Anos = aliquotaservicoprestadoseguradoespecial15anos;
            return Build();
        }

        /// <summary>
        /// Each additional value fills its own column and is also added into ValorAdicionalInss.
        /// </summary>
        public Svc ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos(decimal valoradicionalservicoprestadoseguradoespecial15anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial15Anos = valoradicionalservicoprestadoseguradoespecial15anos;
            return Build();
        }

        public Svc ComInssServicoPrestadoSeguradoEspecial20Anos(decimal inssservicoprestadoseguradoespecial20anos)
        {
            InssServicoPrestadoSeguradoEspecial20Anos = inssservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Svc ComAliquotaServicoPrestadoSeguradoEspecial20Anos(decimal aliquotaservicoprestadoseguradoespecial20anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial20Anos = aliquotaservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Svc ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos(decimal valoradicionalservicoprestadoseguradoespecial20anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial20Anos = valoradicionalservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Svc ComInssServicoPrestadoSeguradoEspecial25Anos(decimal inssservicoprestadoseguradoespecial25anos)
        {
            InssServicoPrestadoSeguradoEspecial25Anos = inssservicoprestadoseguradoespecial25anos;
            return Build();
        }

        public Svc ComAliquotaServicoPrestadoSeguradoEspecial25Anos(decimal aliquotaservicoprestadoseguradoespecial25anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial25Anos = aliquotaservicoprestadoseguradoespecial25anos;
            return Build();
        }

        public Svc ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos(decimal valoradicionalservicoprestadoseguradoespecial25anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial25Anos = valoradicionalservicoprestadoseguradoespecial25anos;
            return Build();
        }

        /// <summary>
        /// The principal and additional not-retained amounts are the last two numeric columns,
        /// written just before CodigoContabil and Atividade.
        /// </summary>
        public Svc ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            return Build();
        }

        public Svc ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            return Build();
        }

        /// <summary>
        /// CodigoContabil is written 15 wide and Atividade 9 wide, the two closing columns of the
        /// line.
        /// </summary>
        public Svc ComCodigoContabil(string codigocontabil)
        {
            CodigoContabil = codigocontabil;
            return Build();
        }

        public Svc ComAtividade(string atividade)
        {
            Atividade = atividade;
            return Build();
        }

        /// <summary>
        /// This and the next two setters provide the inputs to Tributacao. Their order does not
        /// matter, because Tributacao is computed only when read.
        /// </summary>
        public Svc ComTipoTributacaoIss(TipoTributacaoIss tipoTributacaoIss)
        {
            _tipoTributacaoIss = tipoTributacaoIss;
            return Build();
        }

        public Svc ComNaturezaTributacaoIss(NaturezaTributacaoIss naturezaTributacaoIss)
        {
            _naturezaTributacaoIss = naturezaTributacaoIss;
            return Build();
        }

        public Svc ComMunicipioEmpresa(int municipioEmpresa)
        {
            _municipioEmpresa = municipioEmpresa;
            return Build();
        }

        /// <summary>
        /// Sets the regime that decides whether the PIS/COFINS CST and natureza columns are filled
        /// at output time.
        /// </summary>
        public Svc ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            _regimeTributario = regimeTributario;
            return Build();
        }
    }
}
