/*
 * Models one SCE record line of the Fortes Fiscal export for a service item, holding ISS,
 * PIS/COFINS and INSS figures, and turns them into a single fixed-width string through ObterLinha.
 * Instances start empty from Criar. Each Com method writes its value into the current instance and
 * then returns a fresh copy made by Build, so a chain like
 * Criar().ComCodigoServico(...).ComValorServico(...) carries every earlier value forward.
 * Tributacao and the PIS/COFINS text fields are computed from private state each time they are
 * read, so the order of the Com calls does not change the line. PIS/COFINS fields are filled only
 * when the regime is LucroPresumido or LucroReal; for any other regime they come out as empty
 * strings before formatting.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos
{
    public class Sce : IRegistro
    {
        /// <summary>
        /// Company municipality code. It is used only as an input to HelperTributacoes when
        /// Tributacao is read and is never written to the line itself.
        /// </summary>
        private int _municipioEmpresa;

        /// <summary>
        /// ISS nature. Together with the ISS type and the company municipality it feeds the
        /// Tributacao lookup, and all three are read together on every access.
        /// </summary>
        private NaturezaTributacaoIss _naturezaTributacaoIss;

        private TipoTributacaoIss _tipoTributacaoIss;

        /// <summary>
        /// Regime that decides, through _geraPisCofins, whether the six PIS/COFINS text properties
        /// produce values or empty strings. It stays at the enum's default value if
        /// ComRegimeTributario is never called.
        /// </summary>
        private RegimeTributacaoArquivoFortesFiscal _regimeTributario;

        /// <summary>
        /// CST codes are kept as int and only turned into two-character text by CstCofins and
        /// CstPis. They are also passed into the natureza da receita lookup, so changing a CST
        /// changes that output as well.
        /// </summary>
        private int _cstCofins;
        private int _cstPis;

        /// <summary>
        /// Raw natureza da receita codes. The code that is printed comes from
        /// HelperNaturezaReceita, combined with the matching CST.
        /// </summary>
        private int _naturezaReceitaPis;
        private int _naturezaReceitaCofins;

        /// <summary>
        /// Bases kept as decimal and turned into text with two decimals only when PIS/COFINS
        /// applies, so the line can carry a blank instead of a zero.
        /// </summary>
        private decimal _baseCalculoCofins;
        private decimal _baseCalculoPis;

        /// <summary>
        /// True only for LucroPresumido or LucroReal, and evaluated on each read, so setting the
        /// regime after the PIS/COFINS values still takes effect. With any other regime value,
        /// CstCofins, BaseCalculoCofins, NaturezaReceitaCofins and their three PIS counterparts all
        /// return string.Empty, even if values were set.
        /// </summary>
        private bool _geraPisCofins
        {
            get
            {
                return (_regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroPresumido
                        || _regimeTributario == RegimeTributacaoArquivoFortesFiscal.LucroReal);
            }
        }

        /// <summary>
        /// Reachable only through Criar. Strings stay null, numbers zero and enums at their
        /// defaults, so any field no Com method sets reaches ObterLinha with that default.
        /// </summary>
        private Sce()
        {
            
        }

        /// <summary>
        /// Full-state constructor used by Build. The parameter order must match Build's argument
        /// order exactly: many neighbouring parameters share the decimal type, so a swap would
        /// still compile but would move values into the wrong fields.
        /// </summary>
        private Sce(string codigoservico, decimal valorservico, decimal basecalculo, decimal aliquota, decimal imposto,
             int cstcofins, decimal basecalculocofins, int naturezareceitacofins, int cstpis, decimal basecalculopis, int naturezareceitapis,
              string codigocontabil, decimal reducao, decimal basecalculoinss, decimal aliquotainss,
            decimal inssretido, decimal inssretidosubcontratados,
            decimal inssservicoprestadoseguradoespecial15anos, decimal aliquotaservicoprestadoseguradoespecial15anos,
            decimal valoradicionalservicoprestadoseguradoespecial15anos, decimal inssservicoprestadoseguradoespecial20anos,
            decimal aliquotaservicoprestadoseguradoespecial20anos, decimal valoradicionalservicoprestadoseguradoespecial20anos,
            decimal inssservicoprestadoseguradoespecial25anos, decimal aliquotaservicoprestadoseguradoespecial25anos,
            decimal valoradicionalservicoprestadoseguradoespecial25anos,
            decimal valorprincipalnaoretidoprocessoadministrativojudicial, decimal valoradicionalnaoretidoprocessoadministrativojudicial,
              string atividade, int municipioEmpresa, NaturezaTributacaoIss naturezaTributacaoIss, TipoTributacaoIss tipoTributacaoIss, RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            CodigoServico = codigoservico;
            ValorServico = valorservico;
            BaseCalculo = basecalculo;
            Aliquota = aliquota;
            Imposto = imposto;



            // PIS/COFINS and ISS inputs go into private fields rather than properties because
            // their public form is text derived on read.
            _cstCofins = cstcofins;
            _baseCalculoCofins = basecalculocofins;
            _naturezaReceitaCofins = naturezareceitacofins;

            _cstPis = cstpis;
            _baseCalculoPis = basecalculopis;
            _naturezaReceitaPis = naturezareceitapis;

            _municipioEmpresa = municipioEmpresa;

            _naturezaTributacaoIss = naturezaTributacaoIss;
            _tipoTributacaoIss = tipoTributacaoIss;

            _regimeTributario = regimeTributario;

            CodigoContabil = codigocontabil;
            Reducao = reducao;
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
            Atividade = atividade;
        }

        /// <summary>
        /// Record tag written first in every line ObterLinha produces.
        /// </summary>
        public string Tipo
        {
            get { return "SCE"; }
        }

        public string CodigoServico { get; protected set; }

        public decimal ValorServico { get; protected set; }

        /// <summary>
        /// Recomputed on every read from the ISS type, the ISS nature and the company municipality.
        /// The resulting code goes into a two-character field.
        /// </summary>
        public string Tributacao
        {
            get
            {
                return HelperTributacoes.ObterTributacaoIss(_tipoTributacaoIss, _naturezaTributacaoIss,
                    _municipioEmpresa);
            }
        }

        public decimal BaseCalculo { get; protected set; }

        public decimal Aliquota { get; protected set; }

        public decimal Imposto { get; protected set; }

        /// <summary>
        /// Two-character CST text from ToStringLeftZero, or empty when the regime does not generate
        /// PIS/COFINS.
        /// </summary>
        public string CstCofins
        {
            get
            {
                if (!_geraPisCofins)
                {
                    return string.Empty;
                }

                return _cstCofins.ToStringLeftZero(2);
            }
        }

        /// <summary>
        /// Same regime gate as the CST; when it applies, the base is rendered by DecimalToString
        /// with two decimals.
        /// </summary>
        public string BaseCalculoCofins
        {
            get
            {
                if (!_geraPisCofins)
                {
                    return string.Empty;
                }

                return _baseCalculoCofins.DecimalToString(2);
            }
        }

        /// <summary>
        /// Built by HelperNaturezaReceita from both the COFINS nature and the COFINS CST, so the
        /// output depends on both values. It is written into a three-character field.
        /// </summary>
        public string NaturezaReceitaCofins
        {
            get
            {
                if (!_geraPisCofins)
                {
                    return string.Empty;
                }

                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaCofins, _cstCofins);
            }
        }

        /// <summary>
        /// Same rule as CstCofins, applied to the PIS CST.
        /// </summary>
        public string CstPis
        {
            get
            {
                if (!_geraPisCofins)
                {
                    return string.Empty;
                }

                return _cstPis.ToStringLeftZero(2);
            }
        }

        /// <summary>
        /// Rendered by DecimalToString(2) and then treated as text in ObterLinha, which is how an
        /// empty value can fill the 15-character slot.
        /// </summary>
        public string BaseCalculoPis
        {
            get
            {
                if (!_geraPisCofins)
                {
                    return string.Empty;
                }

                return _baseCalculoPis.DecimalToString(2);
            }
        }

        /// <summary>
        /// Mirrors NaturezaReceitaCofins, pairing the PIS nature with the PIS CST.
        /// </summary>
        public string NaturezaReceitaPis
        {
            get
            {
                if (!_geraPisCofins)
                {
                    return string.Empty;
                }

                return HelperNaturezaReceita.ObterCodigoNaturezaOperacaoFortes(_naturezaReceitaPis, _cstPis);
            }
        }

        /// <summary>
        /// Accounting code text, written in a 15-character field.
        /// </summary>
        public string CodigoContabil { get; protected set; }

        /// <summary>
        /// Reduction percentage, written with two decimals as field 13.
        /// </summary>
        public decimal Reducao { get; protected set; }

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
        /// Sum of the three additional values for 15, 20 and 25 years, so it has no setter. For
        /// example, 12.50 + 0 + 7.25 gives 19.75, written as field 27. Changing any of the three
        /// parts changes this total.
        /// </summary>
        public decimal ValorAdicionalInss
        {
            get
            {
                return
                    ValorAdicionalServicoPrestadoSeguradoEspecial15Anos + ValorAdicionalServicoPrestadoSeguradoEspecial20Anos +
                    ValorAdicionalServicoPrestadoSeguradoEspecial25Anos;
            }
        }

        /// <summary>
        /// Amounts not withheld, written as fields 28 and 29, each with two decimals.
        /// </summary>
        public decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        public decimal ValorAdicionalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        /// <summary>
        /// Activity code, written last in a nine-character field.
        /// </summary>
        public string Atividade { get; protected set; }

        /// <summary>
        /// Concatenates the fields in the fixed order given by the numbered comments, starting with
        /// the SCE tag. Each field's position in the line depends on the lengths of all the fields
        /// before it, so inserting or resizing a field shifts every later one.
        /// </summary>
        public string ObterLinha()
        {
            // BaseCalculoCofins and BaseCalculoPis are already strings here, so they use the
            // alphanumeric formatter with width 15 instead of FormatarNumerico. Every other
            // decimal goes through FormatarNumerico with two decimals.
            return Tipo
                + CodigoServico.FormatarAlfanumerico(6) //0		Código do serviço
                + ValorServico.FormatarNumerico(2) //1		Valor do serviço
                + Tributacao.FormatarAlfanumerico(2) //2		Tributação
                + BaseCalculo.FormatarNumerico(2) //3		Base de cálculo
                + Aliquota.FormatarNumerico(2) //4		Alíquota
                + Imposto.FormatarNumerico(2) //5		Imposto
                + CstCofins.FormatarAlfanumerico(2) //6		CST COFINS
                + BaseCalculoCofins.FormatarAlfanumerico(15) //7		Base de cálculo COFINS
                + NaturezaReceitaCofins.FormatarAlfanumerico((3)) //8		Natureza da Receita (Crédito) COFINS
                + CstPis.FormatarAlfanumerico(2) //9		CST PIS
                + BaseCalculoPis.FormatarAlfanumerico(15) //10		Base de cálculo PIS
                + NaturezaReceitaPis.FormatarAlfanumerico(3) //11		Natureza da Receita (Crédito) PIS
                + CodigoContabil.FormatarAlfanumerico(15) //12		Código contábil
                + Reducao.FormatarNumerico(2) //13		% de redução
                + BaseCalculoInss.FormatarNumerico(2) //14		Base de Cálculo para INSS
                + AliquotaInss.FormatarNumerico(2) //15		Alíquota de INSS
                + InssRetido.FormatarNumerico(2) //16	O	INSS Retido
                + InssRetidoSubcontratados.FormatarNumerico(2) //17		INSS retido subcontratados
                + InssServicoPrestadoSeguradoEspecial15Anos.FormatarNumerico(2) //18		INSS Principal sobre O Serviço de Segurado Especial, no caso de contribuição por 15 anos de contribuição
                + AliquotaServicoPrestadoSeguradoEspecial15Anos.FormatarNumerico(2) //19		Aliquota sobre o Serviço de Segurado Especial, no caso de contribuição por 15 anos de contribuição
                + ValorAdicionalServicoPrestadoSeguradoEspecial15Anos.FormatarNumerico(2) //20		Valor de Acréscimo sobre o Serviço de Segurado Especial, no caso de contribuição por 15 anos de contribuição
                + InssServicoPrestadoSeguradoEspecial20Anos.FormatarNumerico(2) //21		INSS Principal sobre O Serviço de Segurado Especial, no caso de contribuição por 20 anos de contribuição
                + AliquotaServicoPrestadoSeguradoEspecial20Anos.FormatarNumerico(2) //22		Aliquota sobre o Serviço de Segurado Especial, no caso de contribuição por 20 anos de contribuição
                + ValorAdicionalServicoPrestadoSeguradoEspecial20Anos.FormatarNumerico(2) //23		Valor de Acréscimo sobre o Serviço de Segurado Especial, no caso de contribuição por 20 anos de contribuição
                + InssServicoPrestadoSeguradoEspecial25Anos.FormatarNumerico(2) //24		INSS Principal sobre O Serviço de Segurado Especial, no caso de contribuição por 25 anos de contribuição
                + AliquotaServicoPrestadoSeguradoEspecial25Anos.FormatarNumerico(2) //25		Aliquota sobre o Serviço de Segurado Especial, no caso de contribuição por 25 anos de contribuição
                + ValorAdicionalServicoPrestadoSeguradoEspecial25Anos.FormatarNumerico(2) //26		Valor de Acréscimo sobre o Serviço de Segurado Especial, no caso de contribuição por 25 anos de contribuição
                + ValorAdicionalInss.FormatarNumerico(2) //27		ADC. Incidente s/pagtos.da prest.serviço-
                + ValorPrincipalNaoRetidoProcessoAdministrativoJudicial.FormatarNumerico(2) //28		Valor Principal não retido de que trata a legislação previdenciária, para a substituição tributária do
                + ValorAdicionalNaoRetidoProcessoAdministrativoJudicial.FormatarNumerico(2) //29		ADC. SOBRE Principal de que trata a legislação previdenciária, para a substituição tributária do
                + Atividade.FormatarAlfanumerico(9); //30		Código da Atividade Ver nomenclatura específica) (Somente para o Rio Grande do Sul.
        }

        /// <summary>
        /// Copies every property and private field into a new Sce through the full constructor;
        /// every Com method ends with this call. A field added to the class must also be added here
        /// and in the constructor, or the next Com call will drop it.
        /// </summary>
        protected Sce Build()
        {
            return new Sce(CodigoServico, 
                ValorServico, 
                BaseCalculo, 
                Aliquota, 
                Imposto, 
                _cstCofins,
                _baseCalculoCofins,
                _naturezaReceitaCofins,
                _cstPis,
                _baseCalculoPis,
                _naturezaReceitaPis,
                CodigoContabil, 
                Reducao, 
                BaseCalculoInss, 
                AliquotaInss, 
                InssRetido, 
                InssRetidoSubcontratados, 
                InssServicoPrestadoSeguradoEspecial15Anos, 
                AliquotaServicoPrestadoSeguradoEspecial15Anos, 
                ValorAdicionalServicoPrestadoSeguradoEspecial15Anos, 
                InssServicoPrestadoSeguradoEspecial20Anos, 
                AliquotaServicoPrestadoSeguradoEspecial20Anos, 
                ValorAdicionalServicoPrestadoSeguradoEspecial20Anos, 
                InssServicoPrestadoSeguradoEspecial25Anos, 
                AliquotaServicoPrestadoSeguradoEspecial25Anos, 
                ValorAdicionalServicoPrestadoSeguradoEspecial25Anos, 
                ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, 
                ValorAdicionalNaoRetidoProcessoAdministrativoJudicial,
                Atividade, 
                _municipioEmpresa,
                _naturezaTributacaoIss,
                _tipoTributacaoIss,
                _regimeTributario);
        }

        /// <summary>
        /// Entry point of the fluent chain: returns an empty instance on which the Com methods are
        /// called.
        /// </summary>
        public static Sce Criar()
        {
            return new Sce();
        }

        

        /// <summary>
        /// Like every Com method below, this assigns to the current instance first and then returns
        /// a new copy from Build, so both the receiver and the returned object hold the new value.
        /// A copy returned earlier does not see later changes made through another reference.
        /// </summary>
        public Sce ComCodigoServico(string codigoservico)
        {
            CodigoServico = codigoservico;
            return Build();
        }

        public Sce ComValorServico(decimal valorservico)
        {
            ValorServico = valorservico;
            return Build();
        }

        public Sce ComBaseCalculo(decimal basecalculo)
        {
            BaseCalculo = basecalculo;
            return Build();
        }

        public Sce ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        public Sce ComImposto(decimal imposto)
        {
            Imposto = imposto;
            return Build();
        }

        /// <summary>
        /// Stores the raw CST. Whether it appears in the line depends on the regime at the moment
        /// ObterLinha runs.
        /// </summary>
        public Sce ComCstCofins(int cstcofins)
        {
            _cstCofins = cstcofins;
            return Build();
        }

        public Sce ComBaseCalculoCofins(decimal basecalculocofins)
        {
            _baseCalculoCofins = basecalculocofins;
            return Build();
        }

        /// <summary>
        /// The stored nature is paired with the COFINS CST only when NaturezaReceitaCofins is read.
        /// </summary>
        public Sce ComNaturezaReceitaCofins(int naturezareceitacofins)
        {
            _naturezaReceitaCofins = naturezareceitacofins;
            return Build();
        }

        public Sce ComCstPis(int cstpis)
        {
            _cstPis = cstpis;
            return Build();
        }

        public Sce ComBaseCalculoPis(decimal basecalculopis)
        {
            _baseCalculoPis = basecalculopis;
            return Build();
        }

        public Sce ComNaturezaReceitaPis(int naturezareceitapis)
        {
            _naturezaReceitaPis = naturezareceitapis;
            return Build();
        }

        public Sce ComCodigoContabil(string codigocontabil)
        {
            CodigoContabil = codigocontabil;
            return Build();
        }

        public Sce ComReducao(decimal reducao)
        {
            Reducao = reducao;
            return Build();
        }

        public Sce ComBaseCalculoInss(decimal basecalculoinss)
        {
            BaseCalculoInss = basecalculoinss;
            return Build();
        }

        public Sce ComAliquotaInss(decimal aliquotainss)
        {
            AliquotaInss = aliquotainss;
            return Build();
        }

        public Sce ComInssRetido(decimal inssretido)
        {
            InssRetido = inssretido;
            return Build();
        }

        public Sce ComInssRetidoSubcontratados(decimal inssretidosubcontratados)
        {
            InssRetidoSubcontratados = inssretidosubcontratados;
            return Build();
        }

        /// <summary>
        /// The 15-, 20- and 25-year setters only store values. Their additional amounts are also
        /// summed into ValorAdicionalInss.
        /// </summary>
        public Sce ComInssServicoPrestadoSeguradoEspecial15Anos(decimal inssservicoprestadoseguradoespecial15anos)
        {
            InssServicoPrestadoSeguradoEspecial15Anos = inssservicoprestadoseguradoespecial15anos;
            return Build();
        }

        public Sce ComAliquotaServicoPrestadoSeguradoEspecial15Anos(decimal aliquotaservicoprestadoseguradoespecial15anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial15Anos = aliquotaservicoprestadoseguradoespecial15anos;
            return Build();
        }

        public Sce ComValorAdicionalServicoPrestadoSeguradoEspecial15Anos(decimal valoradicionalservicoprestadoseguradoespecial15anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial15Anos = valoradicionalservicoprestadoseguradoespecial15anos;
            return Build();
        }

        public Sce ComInssServicoPrestadoSeguradoEspecial20Anos(decimal inssservicoprestadoseguradoespecial20anos)
        {
            InssServicoPrestadoSeguradoEspecial20Anos = inssservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Sce ComAliquotaServicoPrestadoSeguradoEspecial20Anos(decimal aliquotaservicoprestadoseguradoespecial20anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial20Anos = aliquotaservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Sce ComValorAdicionalServicoPrestadoSeguradoEspecial20Anos(decimal valoradicionalservicoprestadoseguradoespecial20anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial20Anos = valoradicionalservicoprestadoseguradoespecial20anos;
            return Build();
        }

        public Sce ComInssServicoPrestadoSeguradoEspecial25Anos(decimal inssservicoprestadoseguradoespecial25anos)
        {
            InssServicoPrestadoSeguradoEspecial25Anos = inssservicoprestadoseguradoespecial25anos;
            return Build();
        }

        public Sce ComAliquotaServicoPrestadoSeguradoEspecial25Anos(decimal aliquotaservicoprestadoseguradoespecial25anos)
        {
            AliquotaServicoPrestadoSeguradoEspecial25Anos = aliquotaservicoprestadoseguradoespecial25anos;
            return Build();
        }

        public Sce ComValorAdicionalServicoPrestadoSeguradoEspecial25Anos(decimal valoradicionalservicoprestadoseguradoespecial25anos)
        {
            ValorAdicionalServicoPrestadoSeguradoEspecial25Anos = valoradicionalservicoprestadoseguradoespecial25anos;
            return Build();
        }

        public Sce ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            return Build();
        }

        public Sce ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            return Build();
        }

        public Sce ComAtividade(string atividade)
        {
            Atividade = atividade;
            return Build();
        }

        /// <summary>
        /// Switches PIS/COFINS output on or off for the line. It can be called at any point in the
        /// chain because _geraPisCofins is evaluated on read.
        /// </summary>
        public Sce ComRegimeTributario(RegimeTributacaoArquivoFortesFiscal regimeTributario)
        {
            _regimeTributario = regimeTributario;
            return Build();
        }

        /// <summary>
        /// This setter and the ones for ISS nature and company municipality only store values. The
        /// HelperTributacoes lookup happens when Tributacao is read.
        /// </summary>
        public Sce ComTipoTributacaoIss(TipoTributacaoIss tipoTributacaoIss)
        {
            _tipoTributacaoIss = tipoTributacaoIss;
            return Build();
        }

        public Sce ComNaturezaTributacaoIss(NaturezaTributacaoIss naturezaTributacaoIss)
        {
            _naturezaTributacaoIss = naturezaTributacaoIss;
            return Build();
        }

        public Sce ComMunicipioEmpresa(int municipioEmpresa)
        {
            _municipioEmpresa = municipioEmpresa;
            return Build();
        }
        
    }
}
