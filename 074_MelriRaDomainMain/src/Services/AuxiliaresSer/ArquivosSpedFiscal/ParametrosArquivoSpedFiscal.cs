/*
 * Collects the settings for generating a SPED Fiscal file through a fluent builder on a single
 * class. Criar returns an empty instance, each Com method writes one property on that same
 * instance and returns it so calls can be chained in any order, and Build copies every current
 * value into a fresh instance through the private full constructor. Any property never set keeps
 * its type default: false, zero, null, DateTime.MinValue or the enum value 0. ComDataFinal is the
 * only setter that transforms its argument; every other one stores the value as given.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    /// <summary>
    /// Every property has a public getter and a protected setter, so outside code can change values
    /// only through the Com methods. Each property is virtual. An instance returned by Build still
    /// exposes the Com methods, so it stays mutable after building.
    /// </summary>
    public class ParametrosArquivoSpedFiscal
    {
        /// <summary>
        /// Declared first here but passed twenty-first to the full constructor. Property order and
        /// constructor order differ throughout, so placement in this list says nothing about
        /// argument position.
        /// </summary>
        public virtual ValorEscriturarInventario ValorEscriturarInventario { get; protected set; }
        public virtual VersaoSpedFiscal VersaoSpedFiscal { get; protected set; }
        public virtual Pessoa Empresa { get; protected set; }
        public virtual Pessoa Contabilista { get; protected set; }
        /// <summary>
        /// Stored exactly as passed to ComDataInicial, with no normalization, unlike DataFinal
        /// below.
        /// </summary>
        public virtual DateTime DataInicial { get; protected set; }
        /// <summary>
        /// Holds the value already passed through ToFinalDia by ComDataFinal. The full constructor
        /// copies it unchanged, so a built instance keeps the normalized date without reapplying
        /// the helper.
        /// </summary>
        public virtual DateTime DataFinal { get; protected set; }
        public virtual FinalidadeSpedFiscal FinalidadeSpedFiscal { get; protected set; }
        public virtual PerfilSpedFiscal PerfilSpedFiscal { get; protected set; }
        public virtual ModalidadeSpedFiscal ModalidadeSpedFiscal { get; protected set; }
        public virtual AtividadePreponderanteSpedFiscal AtividadePreponderanteSpedFiscal { get; protected set; }
        public virtual bool EscriturarBlocoC { get; protected set; }
        public virtual bool EscriturarBlocoD { get; protected set; }
        public virtual bool EscriturarBlocoE { get; protected set; }
        /// <summary>
        /// Declared among the other block flags, but its constructor parameter comes last. Build
        /// has to pass it last as well.
        /// </summary>
        public virtual bool EscriturarBlocoG { get; protected set; }
        public virtual string CodigoReceita { get; protected set; }
        public virtual bool EscriturarBloco1 { get; protected set; }
        public virtual RegistroC100eC170 RegistroC100eC170 { get; protected set; }
        public virtual bool EscriturarRegistroC176 { get; protected set; }
        public virtual bool EscriturarBlocoH { get; protected set; }
        /// <summary>
        /// Set independently of EscriturarBlocoH. No method here checks that an inventory date
        /// exists when block H is enabled, so it stays DateTime.MinValue unless ComDataInventario
        /// is called.
        /// </summary>
        public virtual DateTime DataInventario { get; protected set; }
        public virtual MotivoInventarioSpedFiscal MotivoInventarioSpedFiscal { get; protected set; }
        public virtual bool ContribuinteIpi { get; protected set; }
        public virtual bool ZerarValoresIcmsEntradas { get; protected set; }
        public virtual bool EscriturarRegistro1400 { get; protected set; }
        public virtual bool EscriturarRegistro0221 { get; protected set; }
        public virtual bool EscriturarRegistro1900 { get; protected set; }
        /// <summary>
        /// This indicator, the description below and the two adjustment codes are filled
        /// independently of EscriturarRegistro1900. Leaving that flag false does not clear them.
        /// </summary>
        public virtual IndicadorOutraOperacaoICMS IndicadorOutraOperacaoIcmsRegistro1900 { get; protected set; }
        public virtual string DescricaoComplementarOutraOperacaoIcmsRegistro1900 { get; protected set; }
        /// <summary>
        /// The constructor fills this property from a parameter whose name ends in Registro1900,
        /// while the Com setter and Build both use the Registro1921 name. The mapping happens at
        /// the assignments in the constructor body.
        /// </summary>
        public virtual string CodigoAjustaSubApuracaoCreditoRegistro1921 { get; protected set; }
        public virtual string CodigoAjustaSubApuracaoDebitoRegistro1921 { get; protected set; }
        public virtual ClassificacaoContribuintesIPISpedFiscal ClassificacaoContribuintesIPISpedFiscal { get; protected set; }
        public virtual IndicadorTipoLayoutAdotadoBlocoK IndicadorTipoLayoutAdotadoBlocoK { get; protected set; }
        /// <summary>
        /// Decimal balance that defaults to 0 when ComValorSaldoCredorAnterior is never called.
        /// Negative values are stored without any check.
        /// </summary>
        public virtual decimal ValorSaldoCredorAnterior { get; protected set; }
        /// <summary>
        /// The start and end dates for this option are stored as given. Unlike DataFinal, the end
        /// date is not passed through ToFinalDia, and nothing checks that the start date comes
        /// before the end date.
        /// </summary>
        public virtual DateTime DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria { get; protected set; }
        public virtual DateTime DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria { get; protected set; }
        public virtual bool EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria { get; protected set; }
        public virtual bool EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado { get; protected set; }
        public virtual bool EscriturarIcmsStNotaEmissaoPropria { get; protected set; }
        /// <summary>
        /// Holds a reference to whatever sequence the caller supplied, or null if
        /// ComCstCsosnNaoEscriturarIcms is never called. Build passes that same reference on, so
        /// the builder and the built instance share one sequence, and changes to the underlying
        /// collection show through both.
        /// </summary>
        public virtual IEnumerable<int> CstCsosnNaoEscriturarIcms { get; protected set; }
        public virtual bool EscriturarRegistroC130 { get; protected set; }
        #region Builder 

        /// <summary>
        /// Used only by Criar. It leaves every property at its default so the Com methods can fill
        /// them one at a time.
        /// </summary>
        private ParametrosArquivoSpedFiscal()
        {
        }
        /// <summary>
        /// Reached only from Build. Arguments match by position, and many share the types bool,
        /// DateTime or string. Build must list them in exactly this order, because two swapped
        /// bools would compile and silently end up in the wrong properties. Adding a property means
        /// adding it in the same slot here, in the assignments below, and in Build.
        /// </summary>
        private ParametrosArquivoSpedFiscal(VersaoSpedFiscal versaoSpedFiscal,
            Pessoa empresa,
            Pessoa contabilista,
            DateTime dataInicial,
            DateTime dataFinal,
            FinalidadeSpedFiscal finalidadeSpedFiscal,
            PerfilSpedFiscal perfilSpedFiscal,
            ModalidadeSpedFiscal modalidadeSpedFiscal,
            AtividadePreponderanteSpedFiscal atividadePreponderanteSpedFiscal,
            bool escriturarBlocoC,
            bool escriturarBlocoD,
            bool escriturarBlocoE,
            string codigoReceita,
            bool escriturarBloco1,
            RegistroC100eC170 registroC100eC170,
            bool escriturarRegistroC176,
            bool escriturarBlocoH,
            DateTime dataInventario,
            MotivoInventarioSpedFiscal motivoInventarioSpedFiscal,
            bool contribuinteIpi,
            ValorEscriturarInventario valorEscriturarInventario,
            bool zerarValoresIcmsEntradas,
            bool escriturarRegistro1400,
            bool escriturarRegistro0221,
            bool escriturarRegistro1900,
            IndicadorOutraOperacaoICMS indicadorOutraOperacaoIcmsRegistro1900,
            string descricaoComplementarOutraOperacaoIcmsRegistro1900,
            string codigoAjustaSubApuracaoCreditoRegistro1900,
            string codigoAjustaSubApuracaoDebitoRegistro1900,
            ClassificacaoContribuintesIPISpedFiscal classificacaoContribuintesIpiSpedFiscal,
            IndicadorTipoLayoutAdotadoBlocoK indicadorTipoLayoutAdotadoBlocoK,
            decimal valorSaldoCredorAnterior,
            DateTime dataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria,
            DateTime dataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria,
            bool escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria,
            bool escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado,
            bool escriturarIcmsStNotaEmissaoPropria,
            IEnumerable<int> cstCsosnNaoEscriturarIcms,
            bool escriturarRegistroC130,
            bool escriturarBlocoG)
        {
            // Plain assignments copy each argument into its property. No validation, defaulting or
            // normalization happens here, so a null empresa or an unset date passes straight
            // through into the built instance.
            VersaoSpedFiscal = versaoSpedFiscal;
            Empresa = empresa;
            Contabilista = contabilista;
            DataInicial = dataInicial;
            DataFinal = dataFinal;

            FinalidadeSpedFiscal = finalidadeSpedFiscal;
            PerfilSpedFiscal = perfilSpedFiscal;
            ModalidadeSpedFiscal = modalidadeSpedFiscal;
            AtividadePreponderanteSpedFiscal = atividadePreponderanteSpedFiscal;
            EscriturarBlocoC = escriturarBlocoC;
            EscriturarBlocoD = escriturarBlocoD;
            EscriturarBlocoE = escriturarBlocoE;
            CodigoReceita = codigoReceita;
            EscriturarBloco1 = escriturarBloco1;
            RegistroC100eC170 = registroC100eC170;
            EscriturarRegistroC176 = escriturarRegistroC176;
            EscriturarBlocoH = escriturarBlocoH;
            DataInventario = dataInventario;
            MotivoInventarioSpedFiscal = motivoInventarioSpedFiscal;
            ContribuinteIpi = contribuinteIpi;
            ValorEscriturarInventario = valorEscriturarInventario;
            ZerarValoresIcmsEntradas = zerarValoresIcmsEntradas;
            EscriturarRegistro1400 = escriturarRegistro1400;
            EscriturarRegistro0221 = escriturarRegistro0221;
            EscriturarRegistro1900 = escriturarRegistro1900;
            IndicadorOutraOperacaoIcmsRegistro1900 = indicadorOutraOperacaoIcmsRegistro1900;
            DescricaoComplementarOutraOperacaoIcmsRegistro1900 = descricaoComplementarOutraOperacaoIcmsRegistro1900;
            // The parameters named ...Registro1900 land in the properties named ...Registro1921.
            // These two lines are the only place where the names differ.
            CodigoAjustaSubApuracaoCreditoRegistro1921 = codigoAjustaSubApuracaoCreditoRegistro1900;
            CodigoAjustaSubApuracaoDebitoRegistro1921 = codigoAjustaSubApuracaoDebitoRegistro1900;
            ClassificacaoContribuintesIPISpedFiscal = classificacaoContribuintesIpiSpedFiscal;
            IndicadorTipoLayoutAdotadoBlocoK = indicadorTipoLayoutAdotadoBlocoK;
            ValorSaldoCredorAnterior = valorSaldoCredorAnterior;
            DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria =
                dataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria;
            DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria =
                dataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria;
            EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria =
                escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria;
            EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado =
                escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado;
            EscriturarIcmsStNotaEmissaoPropria = escriturarIcmsStNotaEmissaoPropria;
            // Only the reference is assigned, so the built instance points at the same sequence
            // the builder held.
            CstCsosnNaoEscriturarIcms = cstCsosnNaoEscriturarIcms;
            EscriturarRegistroC130 = escriturarRegistroC130;
            // escriturarBlocoG is the last parameter, matching the final argument Build passes.
            EscriturarBlocoG = escriturarBlocoG;
        }

        /// <summary>
        /// This is the pattern every Com method follows: assign one property on this instance and
        /// return the instance itself, without creating a copy. Calling it on an already built
        /// object therefore changes that object.
        /// </summary>
        public virtual ParametrosArquivoSpedFiscal ComVersao(VersaoSpedFiscal versao)
        {
            VersaoSpedFiscal = versao;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEmpresa(Pessoa empresa)
        {
            Empresa = empresa;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComContabilista(Pessoa contabilista)
        {
            Contabilista = contabilista;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComDataInicial(DateTime dataInicial)
        {
            DataInicial = dataInicial;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscal ComDataFinal(DateTime dataFinal)
        {
            // Wraps the argument in ToFinalDia from the crosscutting helper namespace before
            // storing it, so DataFinal can differ from the date the caller passed. No other setter
            // applies this helper, including the ones for the other end dates.
            DataFinal = dataFinal.ToFinalDia();
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComFinalidade(FinalidadeSpedFiscal finalidade)
        {
            FinalidadeSpedFiscal = finalidade;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComPerfil(PerfilSpedFiscal perfil)
        {
            PerfilSpedFiscal = perfil;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComModalidade(ModalidadeSpedFiscal modalidade)
        {
            ModalidadeSpedFiscal = modalidade;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComAtividadePreponderante(AtividadePreponderanteSpedFiscal atividade)
        {
            AtividadePreponderanteSpedFiscal = atividade;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEscriturarBlocoC(bool escriturarBlocoC)
        {
            EscriturarBlocoC = escriturarBlocoC;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEscriturarBlocoD(bool escriturarBlocoD)
        {
            EscriturarBlocoD = escriturarBlocoD;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEscriturarBlocoE(bool escriturarBlocoE)
        {
            EscriturarBlocoE = escriturarBlocoE;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEscriturarBlocoG(bool escriturarBlocoG)
        {
            EscriturarBlocoG = escriturarBlocoG;
            return this;
        }

        /// <summary>
        /// Stores the string as given. Null and empty values are accepted, and no format is
        /// checked.
        /// </summary>
        public virtual ParametrosArquivoSpedFiscal ComCodigoReceita(string codigoReceita)
        {
            CodigoReceita = codigoReceita;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEscriturarBloco1(bool escriturarBloco1)
        {
            EscriturarBloco1 = escriturarBloco1;
            return this;
        }

        /// <summary>
        /// The method name drops the letter e that appears in the property RegistroC100eC170, but
        /// it sets that property.
        /// </summary>
        public virtual ParametrosArquivoSpedFiscal ComRegistroC100C170(RegistroC100eC170 registroC100eC170)
        {
            RegistroC100eC170 = registroC100eC170;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEscriturarRegistroC176(bool escriturarRegistroC176)
        {
            EscriturarRegistroC176 = escriturarRegistroC176;
            return this;
        }

        /// <summary>
        /// The method name spells the verb differently from the property, but it sets
        /// EscriturarBlocoH. Callers have to use this name as written.
        /// </summary>
        public virtual ParametrosArquivoSpedFiscal ComEscriburarBlocoH(bool escriturarBlocoH)
        {
            EscriturarBlocoH = escriturarBlocoH;
            return this;
        }

        /// <summary>
        /// Stored without normalization, unlike DataFinal. Whatever time of day the caller passes
        /// is kept.
        /// </summary>
        public virtual ParametrosArquivoSpedFiscal ComDataInventario(DateTime dataInventario)
        {
            DataInventario = dataInventario;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComMotivoInventario(MotivoInventarioSpedFiscal motivoInventario)
        {
            MotivoInventarioSpedFiscal = motivoInventario;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComContribuinteIpi(bool contribuinteIpi)
        {
            ContribuinteIpi = contribuinteIpi;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComValorEscriturarInventario(ValorEscriturarInventario valorEscriturarInventario)
        {
            ValorEscriturarInventario = valorEscriturarInventario;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComDataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria(DateTime dataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria)
        {
            DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria = dataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria;
            return this;
        }

        /// <summary>
        /// Accepts the end date as given. If a full-day end is expected here the way ComDataFinal
        /// provides one, the caller must supply it.
        /// </summary>
        public virtual ParametrosArquivoSpedFiscal ComDataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria(DateTime dataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria)
        {
            DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria = dataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComZerarValoresIcmsEntradas(bool zerarValoresIcmsEntradas)
        {
            ZerarValoresIcmsEntradas = zerarValoresIcmsEntradas;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEscriturarRegistro1400(bool escriturarRegistro1400)
        {
            EscriturarRegistro1400 = escriturarRegistro1400;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEscriturarRegistro0221(bool escriturarRegistro0221)
        {
            EscriturarRegistro0221 = escriturarRegistro0221;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEscriturarRegistro1900(bool escriturarRegistro1900)
        {
            EscriturarRegistro1900 = escriturarRegistro1900;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComIndicadorOutraOperacaoIcmsRegistro1900(IndicadorOutraOperacaoICMS indicadorOutraOperacaoIcmsRegistro1900)
        {
            IndicadorOutraOperacaoIcmsRegistro1900 = indicadorOutraOperacaoIcmsRegistro1900;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComDescricaoComplementarOutraOperacaoIcmsRegistro1900(string descricaoComplementarOutraOperacaoIcmsRegistro1900)
        {
            DescricaoComplementarOutraOperacaoIcmsRegistro1900 = descricaoComplementarOutraOperacaoIcmsRegistro1900;
            return this;
        }

        /// <summary>
        /// Writes CodigoAjustaSubApuracaoCreditoRegistro1921, the property the constructor fills
        /// from its ...Registro1900 credit parameter. The debit setter below follows the same
        /// pairing.
        /// </summary>
        public virtual ParametrosArquivoSpedFiscal ComCodigoAjustaSubApuracaoCreditoRegistro1921(string codigoAjustaSubApuracaoCreditoRegistro1921)
        {
            CodigoAjustaSubApuracaoCreditoRegistro1921 = codigoAjustaSubApuracaoCreditoRegistro1921;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComCodigoAjustaSubApuracaoDebitoRegistro1921(string codigoAjustaSubApuracaoDebitoRegistro1921)
        {
            CodigoAjustaSubApuracaoDebitoRegistro1921 = codigoAjustaSubApuracaoDebitoRegistro1921;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComClassificacaoContribuintesIPISpedFiscal(ClassificacaoContribuintesIPISpedFiscal classificacaoContribuintesIpiSpedFiscal)
        {
            ClassificacaoContribuintesIPISpedFiscal = classificacaoContribuintesIpiSpedFiscal;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComIndicadorTipoLayoutAdotadoBlocoK(IndicadorTipoLayoutAdotadoBlocoK indicadorTipoLayoutAdotadoBlocoK)
        {
            IndicadorTipoLayoutAdotadoBlocoK = indicadorTipoLayoutAdotadoBlocoK;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComValorSaldoCredorAnterior(decimal valorSaldoCredorAnterior)
        {
            ValorSaldoCredorAnterior = valorSaldoCredorAnterior;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria(bool escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria)
        {
            EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria = escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado(bool escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado)
        {
            EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado = escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEscriturarIcmsStNotaEmissaoPropria(bool escriturarIcmsStNotaEmissaoPropria)
        {
            EscriturarIcmsStNotaEmissaoPropria = escriturarIcmsStNotaEmissaoPropria;
            return this;
        }

        /// <summary>
        /// Keeps the caller's reference instead of copying it. Passing null is allowed and leaves
        /// the property null in the built instance as well.
        /// </summary>
        public virtual ParametrosArquivoSpedFiscal ComCstCsosnNaoEscriturarIcms(IEnumerable<int> cstCsosnNaoEscriturarIcms)
        {
            CstCsosnNaoEscriturarIcms = cstCsosnNaoEscriturarIcms;
            return this;
        }

        public virtual ParametrosArquivoSpedFiscal ComEscriturarRegistroC130(bool escriturarRegistroC130)
        {
            EscriturarRegistroC130 = escriturarRegistroC130;
            return this;
        }

        /// <summary>
        /// Entry point of the builder. It returns an instance with every property at its default,
        /// meant to be filled by chained Com calls and then Build.
        /// </summary>
        public static ParametrosArquivoSpedFiscal Criar()
        {
            return new ParametrosArquivoSpedFiscal();
        }

        /// <summary>
        /// Returns a new instance holding every current value of this one, leaving the builder
        /// itself unchanged and reusable. For example, Criar().ComEscriturarBlocoC(true).Build()
        /// gives an instance with EscriturarBlocoC true, ValorSaldoCredorAnterior 0, DataInicial
        /// DateTime.MinValue and CodigoReceita null. Later Com calls on the builder don't affect
        /// that result, apart from the shared CstCsosnNaoEscriturarIcms sequence.
        /// </summary>
        public virtual ParametrosArquivoSpedFiscal Build()
        {
            // The arguments follow the constructor's parameter order rather than the order of the
            // property declarations above. Both lists have forty entries, and those entries must
            // stay aligned.
            return new ParametrosArquivoSpedFiscal(
                VersaoSpedFiscal,
                Empresa,
                Contabilista,
                DataInicial,
                DataFinal,
                FinalidadeSpedFiscal,
                PerfilSpedFiscal,
                ModalidadeSpedFiscal,
                AtividadePreponderanteSpedFiscal,
                EscriturarBlocoC,
                EscriturarBlocoD,
                EscriturarBlocoE,
                CodigoReceita,
                EscriturarBloco1,
                RegistroC100eC170,
                EscriturarRegistroC176,
                EscriturarBlocoH,
                DataInventario,
                MotivoInventarioSpedFiscal,
                ContribuinteIpi,
                ValorEscriturarInventario,
                ZerarValoresIcmsEntradas,
                EscriturarRegistro1400,
                EscriturarRegistro0221,
                EscriturarRegistro1900,
                IndicadorOutraOperacaoIcmsRegistro1900,
                DescricaoComplementarOutraOperacaoIcmsRegistro1900,
                CodigoAjustaSubApuracaoCreditoRegistro1921,
                CodigoAjustaSubApuracaoDebitoRegistro1921,
                ClassificacaoContribuintesIPISpedFiscal,
                IndicadorTipoLayoutAdotadoBlocoK,
                ValorSaldoCredorAnterior,
                DataInicialEscriturarMudancaDeFormaDeTributacaoDaMercadoria,
                DataFinalEscriturarMudancaDeFormaDeTributacaoDaMercadoria,
                EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria,
                EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado,
                EscriturarIcmsStNotaEmissaoPropria,
                CstCsosnNaoEscriturarIcms,
                EscriturarRegistroC130,
                EscriturarBlocoG
            );
        }

        #endregion
    }
}
