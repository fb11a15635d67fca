/*
 * Models one fixed-layout "SVN" text line and builds it through a fluent chain that starts at
 * Criar. Each Com* method writes its value into the instance it is called on, then Build copies
 * every field into a new Svn, so each call returns a snapshot that later calls on the same chain
 * keep extending. The private tax regime field is read only when the line is built. CstCofins and
 * CstPis yield null unless the regime is LUCRO_REAL or LUCRO_PRESUMIDO, and the two
 * NaturezaReceita values follow them. ObterLinha then joins the prefix and every formatted field
 * in a fixed order.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    /// <summary>
    /// Implements IRegistro. Every property has a protected setter, so outside code can only set
    /// values through the Com* methods.
    /// </summary>
    public class Svn : IRegistro
    {
        /// <summary>
        /// Chooses whether the COFINS/PIS CST and nature-of-revenue fields are written. It keeps
        /// the enum's default value until ComRegimeTributario is called, and it is copied into
        /// every snapshot by Build.
        /// </summary>
        private RegimeTributacaoArquivoFortesFiscal _regimeTributario;

        /// <summary>
        /// These are kept as raw ints and never exposed directly. The CstCofins, CstPis and
        /// NaturezaReceita getters format them or suppress them depending on the regime. An unset
        /// CST is 0 and prints as "00" when the regime allows it.
        /// </summary>
        private int _cstCofins, _cstPis, _naturezaReceitaPis, _naturezaReceitaCofins;

        /// <summary>
        /// Used only by Criar. It leaves every decimal at 0, every int at 0, every string null and
        /// the regime at its enum default.
        /// </summary>
        private Svn()
        {
        }

        /// <summary>
        /// Used only by Build. It receives every field, ending with the regime, in the same order
        /// Build passes them. Adding a field means changing this signature, the Build call and
        /// ObterLinha together.
        /// </summary>
        private Svn(string servico, decimal valorservico, decimal basecalculo, decimal aliquota, decimal imposto,
        
                int cstcofins, decimal basecalculocofins, int cstpis, decimal basecalculopis, string cstcreditocofinspis, decimal basecalculocofinspisnaocumulativos, int naturezareceitacofins, 
                    int naturezareceitapis, decimal reducaoiss, string codigocontabil,
    decimal basecalculoinss, decimal aliquotainss, decimal inssretido, decimal inssretidosubcontratados,
        decimal inssservicoprestadoseguradoespecial15anos,
    decimal aliquotaservicoprestadoseguradoespecial15anos, decimal valoradicionalservicoprestadoseguradoespecial15anos,
    decimal inssservicoprestadoseguradoespecial20anos, decimal aliquotaservicoprestadoseguradoespecial20anos,
    decimal valoradicionalservicoprestadoseguradoespecial20anos, decimal inssservicoprestadoseguradoespecial25anos,
    decimal aliquotaservicoprestadoseguradoespecial25anos, decimal valoradicionalservicoprestadoseguradoespecial25anos,
    decimal valoradicionalinss, decimal valorprincipalnaoretidoprocessoadministrativojudicial,
    decimal valoradicionalnaoretidoprocessoadministrativojudicial, string atividade, RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            Servico = servico;
            ValorServico = valorservico;
            BaseCalculo = basecalculo;
            Aliquota = aliquota;
            Imposto = imposto;

            // The private CST and nature values are stored here unformatted. The public getters
            // apply the regime check each time they are read.
            _cstCofins = cstcofins;
            BaseCalculoCofins = basecalculocofins;
            _cstPis = cstpis;
            BaseCalculoPis = basecalculopis;
            CstCreditoCofinsPis = cstcreditocofinspis;
            BaseCalculoCofinsPisNaoCumulativos = basecalculocofinspisnaocumulativos;

            _naturezaReceitaCofins = naturezareceitacofins;
            _naturezaReceitaPis = naturezareceitapis;

            _regimeTributario = regimeTributario;

            ReducaoIss = reducaoiss;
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
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            Atividade = atividade;
        }

        /// <summary>
        /// The constant prefix that opens every line produced by ObterLinha.
        /// </summary>
        public string Tipo
        {
            get { return "SVN"; }
        }

        public string Servico { get; protected set; }
        public decimal ValorServico { get; protected set; }
        public decimal BaseCalculo { get; protected set; }
        public decimal Aliquota { get; protected set; }
        public decimal Imposto { get; protected set; }
        
        /// <summary>
        /// Computed on every read, so changing the regime later in the chain changes the output.
        /// For example, with LUCRO_PRESUMIDO and _cstCofins = 1 it returns "01". Under any other
        /// regime it returns null, whatever CST was set.
        /// </summary>
        public string CstCofins 
        {
            get
            {
                if (_regimeTributario != RegimeTributacaoArquivoFortesFiscal.LUCRO_REAL &&
                    _regimeTributario != RegimeTributacaoArquivoFortesFiscal.LUCRO_PRESUMIDO)
                        return null;

                // The "00" custom format pads to at least two digits: 1 gives "01", 50 gives "50",
                // and 123 stays "123". A value wider than two digits is passed on as is to the
                // formatter in ObterLinha.
                return _cstCofins.ToString("00");
            }
        }

        public decimal BaseCalculoCofins { get; protected set; }

        /// <summary>
        /// Same rule as CstCofins, applied to _cstPis. It is null outside LUCRO_REAL and
        /// LUCRO_PRESUMIDO, otherwise the CST padded to two digits.
        /// </summary>
        public string CstPis 
        {
            get
            {
                if (_regimeTributario != RegimeTributacaoArquivoFortesFiscal.LUCRO_REAL &&
                    _regimeTributario != RegimeTributacaoArquivoFortesFiscal.LUCRO_PRESUMIDO)
                        return null;

                return _cstPis.ToString("00");
            }
        }

        public decimal BaseCalculoPis { get; protected set; }
        public string CstCreditoCofinsPis { get; protected set; }
        public decimal BaseCalculoCofinsPisNaoCumulativos { get; protected set; }

        /// <summary>
        /// Because CstCofins is either null or a formatted number, this getter returns null exactly
        /// when the regime is neither LUCRO_REAL nor LUCRO_PRESUMIDO. Otherwise it hands the raw
        /// nature code and the raw CST int, not the padded string, to the helper.
        /// </summary>
        public string NaturezaReceitaCofins 
        { 
            get
            {
                if(string.IsNullOrEmpty(CstCofins))
                    return null;

                return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
                    .HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaCofins, _cstCofins);
            }
        }

        /// <summary>
        /// Mirrors NaturezaReceitaCofins, using _naturezaReceitaPis and _cstPis, and is gated on
        /// CstPis.
        /// </summary>
        public string NaturezaReceitaPis 
        { 
            get
            {
                if(string.IsNullOrEmpty(CstPis))
                    return null;

                return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
                    .HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaPis, _cstPis);
            }
        }

        public decimal ReducaoIss { get; protected set; }
        public string CodigoContabil { get; protected set; }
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
        public decimal ValorAdicionalInss { get; protected set; }
        public decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }
        public decimal ValorAdicionalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }
        public string Atividade { get; protected set; }

        /// <summary>
        /// Concatenates "SVN" with each field formatted in a fixed order. Moving, adding or
        /// removing a term changes the line layout. Numeric fields all go through FormatarNumerico
        /// with 2, and text fields through FormatarAlfanumerico with the counts shown here. The
        /// regime-dependent getters can pass null into FormatarAlfanumerico.
        /// </summary>
        public string ObterLinha()
        {
            return
                Tipo +
                Formatos.FormatarAlfanumerico(Servico, 6) +
                Formatos.FormatarNumerico(ValorServico, 2) +
                Formatos.FormatarNumerico(BaseCalculo, 2) +
                Formatos.FormatarNumerico(Aliquota, 2) +
                Formatos.FormatarNumerico(Imposto, 2) +
                Formatos.FormatarAlfanumerico(CstCofins, 2) +
                Formatos.FormatarNumerico(BaseCalculoCofins, 2) +
                Formatos.FormatarAlfanumerico(CstPis, 2) +
                Formatos.FormatarNumerico(BaseCalculoPis, 2) +
                Formatos.FormatarAlfanumerico(CstCreditoCofinsPis, 2) +
                Formatos.FormatarNumerico(BaseCalculoCofinsPisNaoCumulativos, 2) +
                Formatos.FormatarAlfanumerico(NaturezaReceitaCofins, 3) +
                Formatos.FormatarAlfanumerico(NaturezaReceitaPis, 3) +
                Formatos.FormatarNumerico(ReducaoIss, 2) +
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
                Formatos.FormatarNumerico(ValorAdicionalNaoRetidoProcessoAdministrativoJudicial, 2) +
                Formatos.FormatarAlfanumerico(Atividade, 9);
        }

        /// <summary>
        /// Copies the current state into a new instance through the full constructor. The arguments
        /// must follow that constructor's order exactly, because many adjacent parameters share a
        /// type and a swap would still compile.
        /// </summary>
        protected Svn Build()
        {
            return new Svn(Servico, ValorServico, BaseCalculo, Aliquota, Imposto, 
                _cstCofins, BaseCalculoCofins, _cstPis, BaseCalculoPis, CstCreditoCofinsPis, 
                BaseCalculoCofinsPisNaoCumulativos, _naturezaReceitaCofins, _naturezaReceitaPis, ReducaoIss, 
                CodigoContabil, BaseCalculoInss, AliquotaInss, InssRetido, InssRetidoSubcontratados, 
                InssServicoPrestadoSeguradoEspecial15Anos, AliquotaServicoPrestadoSeguradoEspecial15Anos, 
                ValorAdicionalServicoPrestadoSeguradoEspecial15Anos, InssServicoPrestadoSeguradoEspecial20Anos, 
                AliquotaServicoPrestadoSeguradoEspecial20Anos, ValorAdicionalServicoPrestadoSeguradoEspecial20Anos,
                InssServicoPrestadoSeguradoEspecial25Anos, AliquotaServicoPrestadoSeguradoEspecial25Anos,
                ValorAdicionalServicoPrestadoSeguradoEspecial25Anos, ValorAdicionalInss, 
                ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, ValorAdicionalNaoRetidoProcessoAdministrativoJudicial,
                Atividade, _regimeTributario);
        }

        /// <summary>
        /// The entry point of the chain. It returns an instance with all defaults, and ObterLinha
        /// can be called on it right away.
        /// </summary>
        public static Svn Criar()
        {
            return new Svn();
        }

        /// <summary>
        /// Every Com* method follows this shape: assign the value on the receiver, then return a
        /// fresh copy. The instance the method was called on is changed as well, so reusing one
        /// intermediate for two branches lets the later call overwrite the earlier value.
        /// </summary>
        public Svn ComServico(string servico)
        {
            Servico = servico;
            return Build();
        }

        public Svn ComValorServico(decimal valorservico)
        {
            ValorServico = valorservico;
            return Build();
        }

        public Svn ComBaseCalculo(decimal basecalculo)
        {
            BaseCalculo = basecalculo;
            return Build();
        }

        public Svn ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        public Svn ComImposto(decimal imposto)
        {
            Imposto = imposto;
            return Build();
        }   

        /// <summary>
        /// Stores the raw code. It has no visible effect on the line unless the regime is
        /// LUCRO_REAL or LUCRO_PRESUMIDO, and the code is also used to resolve
        /// NaturezaReceitaCofins.
        /// </summary>
        public Svn ComCstCofins(int cstcofins)
        {
            _cstCofins = cstcofins;
            return Build();
        }

        public Svn ComBaseCalculoCofins(decimal basecalculocofins)
        {
            BaseCalculoCofins = basecalculocofins;
            return Build();
        } 
     
        /// <summary>
        /// As with ComCstCofins, this code appears only under the two allowed regimes and also
        /// feeds NaturezaReceitaPis.
        /// </summary>
        public Svn ComCstPis(int cstpis)
        {
            _cstPis = cstpis;
            return Build();
        }  

        public Svn ComBaseCalculoPis(decimal basecalculopis)
        {
            BaseCalculoPis = basecalculopis;
            return Build();
        }  

        /// <summary>
        /// This CST is stored as a plain string and printed without any regime check, unlike the
        /// COFINS and PIS CSTs.
        /// </summary>
        public Svn ComCstCreditoCofinsPis(string cstcreditocofinspis)
        {
            CstCreditoCofinsPis = cstcreditocofinspis;
            return Build();
        }

        public Svn ComBaseCalculoCofinsPisNaoCumulativos(decimal basecalculocofinspisnaocumulativos)
        {
            BaseCalculoCofinsPisNaoCumulativos = basecalculocofinspisnaocumulativos;
            return Build();
        }

        /// <summary>
        /// Stores the raw nature code. The value written to the line is resolved later by the
        /// helper, and only when CstCofins is not null.
        /// </summary>
        public Svn ComNaturezaReceitaCofins(int naturezareceitacofins)
        {
            _naturezaReceitaCofins = naturezareceitacofins;
            return Build();
        }

        /// <summary>
        /// Stores the raw PIS nature code. It is resolved at line-building time, together with
        /// _cstPis, only when CstPis is present.
        /// </summary>
        public Svn ComNaturezaReceitaPis(int naturezareceitapis)
        {
            _naturezaReceitaPis = naturezareceitapis;
            return Build();
        }

        public Svn ComReducaoIss(decimal reducaoiss)
        {
            ReducaoIss = reducaoiss;
            return Build();
        }

        public Svn ComCodigoContabil(string codigocontabil)
        {
            CodigoContabil = codigocontabil;
            return Build();
        }

        public Svn ComBaseCalculoInss(decimal basecalculoinss)
        {
            BaseCalculoInss = basecalculoinss;
            return Build();
        }

        public Svn ComAliquotaInss(decimal aliquotainss)
        {
            AliquotaInss = aliquotainss;
            return Build();
        }

        public Svn ComInssRetido(decimal inssretido)
        {
            InssRetido = inssretido;
            return Build();
        }

        public Svn ComInssRetidoSubcontratados(decimal inssretidosubcontratados)
        {
            InssRetidoSubcontratados = inssretidosubcontratados;
            return Build();
        }

        public Svn ComInssServicoPrestadoSeguradoEspecial15Anos(decimal inssservicoprestadoseguradoespecial15anos)
        {
            InssServicoPrestadoSeguradoEspecial15Anos = inssservicoprestadoseguradoespecial15anos;
            return Build();
        }

        public Svn ComAliquotaServicoPrestadoSeguradoEspecial15Anos(decimal aliquotaservicoprestadoseguradoespecial15anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial15Anos = aliquotaservicoprestadoseguradoespecial15anos;
            return Build();
        }

        public Svn ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos(decimal valoradicionalservicoprestadoseguradoespecial15anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial15Anos = valoradicionalservicoprestadoseguradoespecial15anos;
            return Build();
        }

        public Svn ComInssServicoPrestadoSeguradoEspecial20Anos(decimal inssservicoprestadoseguradoespecial20anos)
        {
            InssServicoPrestadoSeguradoEspecial20Anos = inssservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Svn ComAliquotaServicoPrestadoSeguradoEspecial20Anos(decimal aliquotaservicoprestadoseguradoespecial20anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial20Anos = aliquotaservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Svn ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos(decimal valoradicionalservicoprestadoseguradoespecial20anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial20Anos = valoradicionalservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Svn ComInssServicoPrestadoSeguradoEspecial25Anos(decimal inssservicoprestadoseguradoespecial25anos)
        {
            InssServicoPrestadoSeguradoEspecial25Anos = inssservicoprestadoseguradoespecial25anos;
            return Build();
        }

        public Svn ComAliquotaServicoPrestadoSeguradoEspecial25Anos(decimal aliquotaservicoprestadoseguradoespecial25anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial25Anos = aliquotaservicoprestadoseguradoespecial25anos;
            return Build();
        }

        public Svn ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos(decimal valoradicionalservicoprestadoseguradoespecial25anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial25Anos = valoradicionalservicoprestadoseguradoespecial25anos;
            return Build();
        }

        public Svn ComValorAdicionalInss(decimal valoradicionalinss)
        {
            ValorAdicionalInss = valoradicionalinss;
            return Build();
        }

        public Svn ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(
            decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            return Build();
        }

        public Svn ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(
            decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            return Build();
        }

        public Svn ComAtividade(string atividade)
        {
            Atividade = atividade;
            return Build();
        }

        /// <summary>
        /// The regime is read lazily by the getters, so it can come anywhere in the chain before
        /// ObterLinha. Setting it first or last gives the same line.
        /// </summary>
        public Svn ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            _regimeTributario = regimeTributario;
            return Build();
        }
    }
}
