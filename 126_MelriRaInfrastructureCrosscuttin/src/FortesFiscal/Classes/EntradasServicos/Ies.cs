/*
 * Models one IES record, held in the Ies sequence of an Esi, and renders it as one line through
 * Formatos. It follows the same Criar-then-Com* chain as Esi, with each setter assigning to the
 * current instance and returning a full copy from Build. Two outputs are derived rather than
 * stored. Tributacao is looked up from the ISS taxation type, its nature and the company
 * municipality, and the additional not-withheld amount becomes text that is empty when zero. Every
 * other field goes to the line as set; the class computes no totals and checks no relation between
 * values such as Subtotal and ValorBruto.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos
{
    /// <summary>
    /// Both constructors are private, so instances come only from Criar and the Com* methods.
    /// </summary>
    public class Ies : IRegistro
    {
        #region Construtores
        /// <summary>
        /// Private inputs of the Tributacao lookup; they are never written to the line themselves,
        /// only combined on each read of Tributacao.
        /// </summary>
        private int _municipioEmpresa;
        private NaturezaTributacaoIss _naturezaTributacaoIss;
        /// <summary>
        /// Holds the enum's zero value if ComTipoTributacaoIss is never called, and that value is
        /// what the lookup then receives.
        /// </summary>
        private TipoTributacaoIss _tipoTributacaoIss;
        /// <summary>
        /// Stored as a decimal but exposed only as text through
        /// ValorAdicionalNaoRetidoProcessoAdministrativoJudicial, so Build must pass this field
        /// rather than the property.
        /// </summary>
        private decimal _valorAdicionalNaoRetidoProcessoAdministrativoJudicial;
        /// <summary>
        /// Copy constructor used by Build; it takes all 32 values in the order Build passes them,
        /// including the four private fields. Most parameters are decimals in long runs, so two
        /// swapped arguments still compile. A new field must be added both here and in the Build
        /// call, or the Com* copies drop it.
        /// </summary>
        private Ies(decimal valorbruto, bool construcaocivil, decimal servicos, decimal aliquota, string codigoservico,
            string naturezacredito, string cstcreditocofinspis, decimal basecalculocofinspisnaocumulativo,
            string codigoobra, decimal valordescontos, decimal valordeducoes, decimal subtotal, string codigocontabil,
            decimal basecalculoinss, decimal aliquotainss, decimal inssretido, decimal inssretidosubcontratados,
            decimal inssservicoprestadoseguradoespecial15anos, decimal aliquotaservicoprestadoseguradoespecial15anos,
            decimal valoradicionalservicoprestadoseguradoespecial15anos, decimal inssservicoprestadoseguradoespecial20anos,
            decimal aliquotaservicoprestadoseguradoespecial20anos, decimal valoradicionalservicoprestadoseguradoespecial20anos,
            decimal inssservicoprestadoseguradoespecial25anos, decimal aliquotaservicoprestadoseguradoespecial25anos,
            decimal valoradicionalservicoprestadoseguradoespecial25anos, decimal valoradicionalinss,
            decimal valorprincipalnaoretidoprocessoadministrativojudicial, decimal valoradicionalnaoretidoprocessoadministrativojudicial,
            int municipioEmpresa, NaturezaTributacaoIss naturezaTributacaoIss, TipoTributacaoIss tipoTributacaoIss)
        {
            ValorBruto = valorbruto;
            ConstrucaoCivil = construcaocivil;
            Servicos = servicos;
            Aliquota = aliquota;
            CodigoServico = codigoservico;
            NaturezaCredito = naturezacredito;
            CstCreditoCofinsPis = cstcreditocofinspis;
            BaseCalculoCofinsPisNaoCumulativo = basecalculocofinspisnaocumulativo;
            CodigoObra = codigoobra;
            ValorDescontos = valordescontos;
            ValorDeducoes = valordeducoes;
            Subtotal = subtotal;
            CodigoContabil = codigocontabil;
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
            ValorAdicionalInss = valoradicionalinss;
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            // Goes to the private field; the public property of the same name is a read-only text
            // view of it.
            _valorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;  
            _municipioEmpresa = municipioEmpresa;
            _naturezaTributacaoIss = naturezaTributacaoIss;
            _tipoTributacaoIss = tipoTributacaoIss;
        }

        /// <summary>
        /// Used by Criar: decimals start at 0, strings at null, ConstrucaoCivil at false and both
        /// enums at their zero value.
        /// </summary>
        private Ies()
        {
        }

        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// Fixed record identifier, written first on the line.
        /// </summary>
        public string Tipo
        {
            get { return "IES"; }
        }

        public decimal ValorBruto { get; protected set; }
        public bool ConstrucaoCivil { get; protected set; }
        /// <summary>
        /// Recomputed on every read, so ComMunicipioEmpresa, ComNaturezaTributacaoIss and
        /// ComTipoTributacaoIss may be called in any order before ObterLinha.
        /// </summary>
        public string Tributacao
        {
            get
            {
                // Arguments go as type, then nature, then municipality, which is not the order the
                // fields are declared in above.
                return HelperTributacoes.ObterTributacaoIss(_tipoTributacaoIss, _naturezaTributacaoIss, _municipioEmpresa);
            }
        }

        public decimal Servicos { get; protected set; }
        public decimal Aliquota { get; protected set; }
        public string CodigoServico { get; protected set; }
        public string NaturezaCredito { get; protected set; }
        public string CstCreditoCofinsPis { get; protected set; }
        public decimal BaseCalculoCofinsPisNaoCumulativo { get; protected set; }
        public string CodigoObra { get; protected set; }
        public decimal ValorDescontos { get; protected set; }
        public decimal ValorDeducoes { get; protected set; }
        public decimal Subtotal { get; protected set; }
        public string CodigoContabil { get; protected set; }
        public decimal BaseCalculoInss { get; protected set; }
        public decimal AliquotaInss { get; protected set; }
        public decimal InssRetido { get; protected set; }
        public decimal InssRetidoSubcontratados { get; protected set; }
        /// <summary>
        /// The 15, 20 and 25 year groups each hold an Inss, an Aliquota and a ValorAdicional value,
        /// written to the line consecutively in that order.
        /// </summary>
        public decimal InssServicoPrestadoSeguradoEspecial15Anos { get; protected set; }
        public decimal AliquotaServicoPrestadoSeguradoEspecial15Anos { get; protected set; }
        public decimal ValorAdicionalServicoPrestadoSeguradoEspecial15Anos { get; protected set; }
        public decimal InssServicoPrestadoSeguradoEspecial20Anos { get; protected set; }
        public decimal AliquotaServicoPrestadoSeguradoEspecial20Anos { get; protected set; }
        public decimal ValorAdicionalServicoPrestadoSeguradoEspecial20Anos { get; protected set; }
        public decimal InssServicoPrestadoSeguradoEspecial25Anos { get; protected set; }
        public decimal AliquotaServicoPrestadoSeguradoEspecial25Anos { get; protected set; }
        public decimal ValorAdicionalServicoPrestadoSeguradoEspecial25Anos { get; protected set; }
        public decimal ValorAdicionalInss { get; protected set; }
        public decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }
        /// <summary>
        /// Text view of the private decimal: zero gives string.Empty, and any other value is
        /// converted by Formatos.DecimalToString with 2 as the second argument. For example, 0m
        /// yields an empty field, while 0.01m and -3m both go through DecimalToString, so negative
        /// values are not suppressed.
        /// </summary>
        public string ValorAdicionalNaoRetidoProcessoAdministrativoJudicial
        {
            // Decimal equality ignores scale, so 0.00m also counts as zero and gives the empty
            // string.
            get { return _valorAdicionalNaoRetidoProcessoAdministrativoJudicial == 0 ? string.Empty : Formatos.DecimalToString(_valorAdicionalNaoRetidoProcessoAdministrativoJudicial, 2); }
        }

        #endregion Propriedades

        #region Metodos (publicos)

        /// <summary>
        /// Joins the formatted fields in the order below, and that order plus the widths define the
        /// layout, so moving a term shifts every later field. Alphanumeric fields get explicit
        /// widths (2 for Tributacao, NaturezaCredito and CstCreditoCofinsPis, 6 for CodigoServico,
        /// 10 for CodigoObra, 15 for CodigoContabil), and every decimal is passed 2.
        /// </summary>
        public string ObterLinha()
        {
            // The last term goes through FormatarAlfanumerico with width 15 because its value is
            // already text; that is how a zero amount reaches the line empty rather than as a
            // number.
            var result =
                Tipo +
                Formatos.FormatarNumerico(ValorBruto, 2) +
                Formatos.FormatarBoleano(ConstrucaoCivil) +
                Formatos.FormatarAlfanumerico(Tributacao, 2) +
                Formatos.FormatarNumerico(Servicos, 2) +
                Formatos.FormatarNumerico(Aliquota, 2) +
                Formatos.FormatarAlfanumerico(CodigoServico, 6) +
                Formatos.FormatarAlfanumerico(NaturezaCredito, 2) +
                Formatos.FormatarAlfanumerico(CstCreditoCofinsPis, 2) +
                Formatos.FormatarNumerico(BaseCalculoCofinsPisNaoCumulativo, 2) +
                Formatos.FormatarAlfanumerico(CodigoObra, 10) +
                Formatos.FormatarNumerico(ValorDescontos, 2) +
                Formatos.FormatarNumerico(ValorDeducoes, 2) +
                Formatos.FormatarNumerico(Subtotal, 2) +
                Formatos.FormatarAlfanumerico(CodigoContabil, 15) +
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
                Formatos.FormatarAlfanumerico(ValorAdicionalNaoRetidoProcessoAdministrativoJudicial, 15);

            return result;
        }

        /// <summary>
        /// Snapshot of every current value. It passes the private decimal rather than its text
        /// property, along with the three Tributacao inputs, so the copy yields the same Tributacao
        /// and the same last field.
        /// </summary>
        protected Ies Build()
        {
            return new Ies(ValorBruto, ConstrucaoCivil, Servicos, Aliquota, CodigoServico, NaturezaCredito,
                CstCreditoCofinsPis, BaseCalculoCofinsPisNaoCumulativo, CodigoObra, ValorDescontos, ValorDeducoes,
                Subtotal, CodigoContabil, BaseCalculoInss, AliquotaInss, InssRetido, InssRetidoSubcontratados,
                InssServicoPrestadoSeguradoEspecial15Anos, AliquotaServicoPrestadoSeguradoEspecial15Anos,
                ValorAdicionalServicoPrestadoSeguradoEspecial15Anos, InssServicoPrestadoSeguradoEspecial20Anos,
                AliquotaServicoPrestadoSeguradoEspecial20Anos, ValorAdicionalServicoPrestadoSeguradoEspecial20Anos,
                InssServicoPrestadoSeguradoEspecial25Anos, AliquotaServicoPrestadoSeguradoEspecial25Anos,
                ValorAdicionalServicoPrestadoSeguradoEspecial25Anos, ValorAdicionalInss,
                ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, _valorAdicionalNaoRetidoProcessoAdministrativoJudicial,
                _municipioEmpresa, _naturezaTributacaoIss, _tipoTributacaoIss);
        }

        #endregion Metodos (publicos)

        #region Metodos (estaticos)

        /// <summary>
        /// Start of the chain; returns an empty record.
        /// </summary>
        public static Ies Criar()
        {
            return new Ies();
        }

        /// <summary>
        /// Like every Com* method here, this assigns to the current instance and returns a copy, so
        /// the receiver changes too. After var a = Ies.Criar(); var b = a.ComValorBruto(100m); both
        /// a.ValorBruto and b.ValorBruto are 100.
        /// </summary>
        public Ies ComValorBruto(decimal valorbruto)
        {
            ValorBruto = valorbruto;
            return Build();
        }

        /// <summary>
        /// Written through FormatarBoleano, so only true or false reaches the line.
        /// </summary>
        public Ies ComConstrucaoCivil(bool construcaocivil)
        {
            ConstrucaoCivil = construcaocivil;
            return Build();
        }

        public Ies ComServicos(decimal servicos)
        {
            Servicos = servicos;
            return Build();
        }

        public Ies ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        /// <summary>
        /// Strings are stored without trimming or length checks; width handling is left to
        /// FormatarAlfanumerico in ObterLinha, which uses 6 for this code.
        /// </summary>
        public Ies ComCodigoServico(string codigoservico)
        {
            CodigoServico = codigoservico;
            return Build();
        }

        public Ies ComNaturezaCredito(string naturezacredito)
        {
            NaturezaCredito = naturezacredito;
            return Build();
        }

        public Ies ComCstCreditoCofinsPis(string cstcreditocofinspis)
        {
            CstCreditoCofinsPis = cstcreditocofinspis;
            return Build();
        }

        public Ies ComBaseCalculoCofinsPisNaoCumulativo(decimal basecalculocofinspisnaocumulativo)
        {
            BaseCalculoCofinsPisNaoCumulativo = basecalculocofinspisnaocumulativo;
            return Build();
        }

        public Ies ComCodigoObra(string codigoobra)
        {
            CodigoObra = codigoobra;
            return Build();
        }

        public Ies ComValorDescontos(decimal valordescontos)
        {
            ValorDescontos = valordescontos;
            return Build();
        }

        public Ies ComValorDeducoes(decimal valordeducoes)
        {
            ValorDeducoes = valordeducoes;
            return Build();
        }

        /// <summary>
        /// Subtotal is taken as given; nothing here derives it from ValorBruto, ValorDescontos or
        /// ValorDeducoes.
        /// </summary>
        public Ies ComSubtotal(decimal subtotal)
        {
            Subtotal = subtotal;
            return Build();
        }

        public Ies ComCodigoContabil(string codigocontabil)
        {
            CodigoContabil = codigocontabil;
            return Build();
        }

        public Ies ComBaseCalculoInss(decimal basecalculoinss)
        {
            BaseCalculoInss = basecalculoinss;
            return Build();
        }

        public Ies ComAliquotaInss(decimal aliquotainss)
        {
            AliquotaInss = aliquotainss;
            return Build();
        }

        /// <summary>
        /// InssRetido and InssRetidoSubcontratados are independent values; neither is computed from
        /// BaseCalculoInss and AliquotaInss.
        /// </summary>
        public Ies ComInssRetido(decimal inssretido)
        {
            InssRetido = inssretido;
            return Build();
        }

        public Ies ComInssRetidoSubcontratados(decimal inssretidosubcontratados)
        {
            InssRetidoSubcontratados = inssretidosubcontratados;
            return Build();
        }

        /// <summary>
        /// First of three parallel groups for 15, 20 and 25 years. Each group has Inss, Aliquota
        /// and ValorAdicional setters, and nothing checks the values of a group against each other.
        /// </summary>
        public Ies ComInssServicoPrestadoSeguradoEspecial15Anos(decimal inssservicoprestadoseguradoespecial15anos)
        {
            InssServicoPrestadoSeguradoEspecial15Anos = inssservicoprestadoseguradoespecial15anos;
            return Build();
        }

        public Ies ComAliquotaServicoPrestadoSeguradoEspecial15Anos(decimal aliquotaservicoprestadoseguradoespecial15anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial15Anos = aliquotaservicoprestadoseguradoespecial15anos;
            return Build();
        }

        public Ies ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos(
            decimal valoradicionalservicoprestadoseguradoespecial15anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial15Anos =
                valoradicionalservicoprestadoseguradoespecial15anos;
            return Build();
        }

        public Ies ComInssServicoPrestadoSeguradoEspecial20Anos(decimal inssservicoprestadoseguradoespecial20anos)
        {
            InssServicoPrestadoSeguradoEspecial20Anos = inssservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Ies ComAliquotaServicoPrestadoSeguradoEspecial20Anos(decimal aliquotaservicoprestadoseguradoespecial20anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial20Anos = aliquotaservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Ies ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos(
            decimal valoradicionalservicoprestadoseguradoespecial20anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial20Anos =
                valoradicionalservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Ies ComInssServicoPrestadoSeguradoEspecial25Anos(decimal inssservicoprestadoseguradoespecial25anos)
        {
            InssServicoPrestadoSeguradoEspecial25Anos = inssservicoprestadoseguradoespecial25anos;
            return Build();
        }

        public Ies ComAliquotaServicoPrestadoSeguradoEspecial25Anos(decimal aliquotaservicoprestadoseguradoespecial25anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial25Anos = aliquotaservicoprestadoseguradoespecial25anos;
            return Build();
        }

        public Ies ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos(
            decimal valoradicionalservicoprestadoseguradoespecial25anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial25Anos =
                valoradicionalservicoprestadoseguradoespecial25anos;
            return Build();
        }

        /// <summary>
        /// Separate from the three per-group additional values; nothing here sums them into it.
        /// </summary>
        public Ies ComValorAdicionalInss(decimal valoradicionalinss)
        {
            ValorAdicionalInss = valoradicionalinss;
            return Build();
        }

        /// <summary>
        /// Sets the principal amount, which ObterLinha formats as a number even when zero, unlike
        /// the additional amount set next.
        /// </summary>
        public Ies ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(
            decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial =
                valorprincipalnaoretidoprocessoadministrativojudicial;
            return Build();
        }

        /// <summary>
        /// Writes the private decimal, because the public counterpart is read-only text; passing 0
        /// makes the last field of the line empty.
        /// </summary>
        public Ies ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(
            decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            _valorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            return Build();
        }

        /// <summary>
        /// Affects only Tributacao; the municipality is not written to the line.
        /// </summary>
        public Ies ComMunicipioEmpresa(int municipioEmpresa)
        {
            _municipioEmpresa = municipioEmpresa;
            return Build();
        }

        /// <summary>
        /// Read only by Tributacao.
        /// </summary>
        public Ies ComNaturezaTributacaoIss(NaturezaTributacaoIss naturezaTributacaoIss)
        {
            _naturezaTributacaoIss = naturezaTributacaoIss;
            return Build();
        }

        /// <summary>
        /// Also read only by Tributacao.
        /// </summary>
        public Ies ComTipoTributacaoIss(TipoTributacaoIss tipoTributacaoIss)
        {
            _tipoTributacaoIss = tipoTributacaoIss;
            return Build();
        }

        #endregion Metodos (estaticos)
    }
}
