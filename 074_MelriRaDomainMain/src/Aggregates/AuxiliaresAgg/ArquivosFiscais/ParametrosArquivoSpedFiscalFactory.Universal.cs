/*
 * Collects the settings for a SPED Fiscal file through chained setter calls and builds a
 * ParametrosArquivoSpedFiscal from them in Criar. Each Setar method overwrites one private field
 * and returns the same factory, so setters chain in any order and the last call for a field wins.
 * Two setters take text references and store the result of HelperObjectId.TryParseReferencia
 * instead of the string. Criar snapshots every field plus the inherited Id into one positional
 * constructor call. Fields never set arrive with their type's default value, and the factory is
 * not reset afterwards.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais {
    using System;
    using System.Collections.Generic;
    using MoreLinq;
    using MongoDB.Bson;
    using Infrastructure.Crosscutting.Enum;
    using MelriRa.Domain.Core;
    /// <summary>
    /// Mutable and kept as-is across Criar calls. An instance reused for a second file carries over
    /// every value from the first one that is not set again.
    /// </summary>
    public class ParametrosArquivoSpedFiscalFactory : EntityBaseFactory<ParametrosArquivoSpedFiscalFactory> {

        /// <summary>
        /// Declared first here but passed sixteenth in Criar, after _contribuinteIpi. It is the
        /// argument list in Criar, not the declaration order of these fields, that has to line up
        /// with the constructor.
        /// </summary>
        private ValorEscriturarInventario _valorEscriturarInventario;
        /// <summary>
        /// Holds the parsed company reference from SetarEmpresaReferencia, or default(ObjectId) if
        /// that setter is never called.
        /// </summary>
        private ObjectId _empresaReferencia;
        /// <summary>
        /// Enum fields like this one default to the enum's zero value when their setter is skipped,
        /// and Criar passes that zero on as it is.
        /// </summary>
        private FinalidadeSpedFiscal _finalidadeSpedFiscal;
        private PerfilSpedFiscal _perfilSpedFiscal;
        private ModalidadeSpedFiscal _modalidadeSpedFiscal;
        private AtividadePreponderanteSpedFiscal _atividadePreponderanteSpedFiscal;
        /// <summary>
        /// Booleans here default to false, so each block or record flag whose setter is skipped
        /// reaches the constructor as false.
        /// </summary>
        private Boolean _escriturarBlocoC;
        private Boolean _escriturarBlocoD;
        private Boolean _escriturarBlocoE;
        /// <summary>
        /// Free text kept exactly as given. It is null until SetarCodigoReceita is called.
        /// </summary>
        private String _codigoReceita;
        private Boolean _escriturarBloco1;
        private RegistroC100eC170 _registroC100eC170;
        private Boolean _escriturarRegistroC176;
        private Boolean _escriturarBlocoH;
        private MotivoInventarioSpedFiscal _motivoInventarioSpedFiscal;
        private Boolean _contribuinteIpi;
        private Boolean _zerarValoresIcmsEntradas;
        private Boolean _escriturarRegistro1400;
        private Boolean _escriturarRegistro0221;
        private Boolean _escriturarRegistro1900;
        private IndicadorOutraOperacaoICMS _indicadorOutraOperacaoICMS;
        /// <summary>
        /// The description and the two adjustment codes for registers 1900 and 1921 are unchecked
        /// strings. Each stays null unless its own setter is called, whatever
        /// _escriturarRegistro1900 is set to.
        /// </summary>
        private String _descricaoComplementarOutraOperacaoIcmsRegistro1900;
        private String _codigoAjustaSubApuracaoCreditoRegistro1921;
        private String _codigoAjustaSubApuracaoDebitoRegistro1921;
        private ClassificacaoContribuintesIPISpedFiscal _classificacaoContribuintesIPISpedFiscal;
        private IndicadorTipoLayoutAdotadoBlocoK _indicadorTipoLayoutAdotadoBlocoK;
        /// <summary>
        /// Decimal defaults to 0m, so skipping SetarValorSaldoCredorAnterior sends a zero balance
        /// to the constructor. A negative value is not rejected by this factory.
        /// </summary>
        private Decimal _valorSaldoCredorAnterior;
        /// <summary>
        /// Independent of the neighbouring ...SomenteTributado flag, and this factory allows both
        /// to be true at once.
        /// </summary>
        private Boolean _escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria;
        private Boolean _escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado;
        private Boolean _escriturarIcmsStNotaEmissaoPropria;
        /// <summary>
        /// Holds the caller's sequence by reference, not a copy. It is null unless
        /// SetarCstCsosnNaoEscriturarIcms is called, and this factory never enumerates it, so a
        /// lazy query is still unevaluated when Criar passes it on.
        /// </summary>
        private IEnumerable<Int32> _cstCsosnNaoEscriturarIcms;
        /// <summary>
        /// Parsed the same way as _empresaReferencia but filled by SetarContabilistaReferencia. The
        /// two references are independent, and either may be left at its default.
        /// </summary>
        private ObjectId _contabilistaReferencia;
        private Boolean _escriturarRegistroC130;
        private Boolean _escriturarBlocoG;
        /// <summary>
        /// Passes the text through HelperObjectId.TryParseReferencia and stores only the result, so
        /// the factory keeps no copy of the original string.
        /// </summary>
        public virtual ParametrosArquivoSpedFiscalFactory SetarEmpresaReferencia(String empresaReferencia) {
            this._empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarValorEscriturarInventario(ValorEscriturarInventario valorEscriturarInventario) {
            this._valorEscriturarInventario = valorEscriturarInventario;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarFinalidadeSpedFiscal(FinalidadeSpedFiscal finalidadeSpedFiscal) {
            this._finalidadeSpedFiscal = finalidadeSpedFiscal;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarPerfilSpedFiscal(PerfilSpedFiscal perfilSpedFiscal) {
            this._perfilSpedFiscal = perfilSpedFiscal;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarModalidadeSpedFiscal(ModalidadeSpedFiscal modalidadeSpedFiscal) {
            this._modalidadeSpedFiscal = modalidadeSpedFiscal;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarAtividadePreponderanteSpedFiscal(AtividadePreponderanteSpedFiscal atividadePreponderanteSpedFiscal) {
            this._atividadePreponderanteSpedFiscal = atividadePreponderanteSpedFiscal;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarBlocoC(Boolean escriturarBlocoC) {
            this._escriturarBlocoC = escriturarBlocoC;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarBlocoD(Boolean escriturarBlocoD) {
            this._escriturarBlocoD = escriturarBlocoD;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarBlocoE(Boolean escriturarBlocoE) {
            this._escriturarBlocoE = escriturarBlocoE;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarCodigoReceita(String codigoReceita) {
            this._codigoReceita = codigoReceita;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarBloco1(Boolean escriturarBloco1) {
            this._escriturarBloco1 = escriturarBloco1;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarRegistroC100eC170(RegistroC100eC170 registroC100eC170) {
            this._registroC100eC170 = registroC100eC170;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarRegistroC176(Boolean escriturarRegistroC176) {
            this._escriturarRegistroC176 = escriturarRegistroC176;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarBlocoH(Boolean escriturarBlocoH) {
            this._escriturarBlocoH = escriturarBlocoH;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarMotivoInventarioSpedFiscal(MotivoInventarioSpedFiscal motivoInventarioSpedFiscal) {
            this._motivoInventarioSpedFiscal = motivoInventarioSpedFiscal;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarContribuinteIpi(Boolean contribuinteIpi) {
            this._contribuinteIpi = contribuinteIpi;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarZerarValoresIcmsEntradas(Boolean zerarValoresIcmsEntradas) {
            this._zerarValoresIcmsEntradas = zerarValoresIcmsEntradas;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarRegistro1400(Boolean escriturarRegistro1400) {
            this._escriturarRegistro1400 = escriturarRegistro1400;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarRegistro0221(Boolean escriturarRegistro0221) {
            this._escriturarRegistro0221 = escriturarRegistro0221;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarRegistro1900(Boolean escriturarRegistro1900) {
            this._escriturarRegistro1900 = escriturarRegistro1900;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarIndicadorOutraOperacaoICMS(IndicadorOutraOperacaoICMS indicadorOutraOperacaoICMS) {
            this._indicadorOutraOperacaoICMS = indicadorOutraOperacaoICMS;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarDescricaoComplementarOutraOperacaoIcmsRegistro1900(String descricaoComplementarOutraOperacaoIcmsRegistro1900) {
            this._descricaoComplementarOutraOperacaoIcmsRegistro1900 = descricaoComplementarOutraOperacaoIcmsRegistro1900;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarCodigoAjustaSubApuracaoCreditoRegistro1921(String codigoAjustaSubApuracaoCreditoRegistro1921) {
            this._codigoAjustaSubApuracaoCreditoRegistro1921 = codigoAjustaSubApuracaoCreditoRegistro1921;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarCodigoAjustaSubApuracaoDebitoRegistro1921(String codigoAjustaSubApuracaoDebitoRegistro1921) {
            this._codigoAjustaSubApuracaoDebitoRegistro1921 = codigoAjustaSubApuracaoDebitoRegistro1921;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarClassificacaoContribuintesIPISpedFiscal(ClassificacaoContribuintesIPISpedFiscal classificacaoContribuintesIPISpedFiscal) {
            this._classificacaoContribuintesIPISpedFiscal = classificacaoContribuintesIPISpedFiscal;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarIndicadorTipoLayoutAdotadoBlocoK(IndicadorTipoLayoutAdotadoBlocoK indicadorTipoLayoutAdotadoBlocoK) {
            this._indicadorTipoLayoutAdotadoBlocoK = indicadorTipoLayoutAdotadoBlocoK;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarValorSaldoCredorAnterior(Decimal valorSaldoCredorAnterior) {
            this._valorSaldoCredorAnterior = valorSaldoCredorAnterior;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria(Boolean escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria) {
            this._escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria = escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado(Boolean escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado) {
            this._escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado = escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarIcmsStNotaEmissaoPropria(Boolean escriturarIcmsStNotaEmissaoPropria) {
            this._escriturarIcmsStNotaEmissaoPropria = escriturarIcmsStNotaEmissaoPropria;
            return this;
        }
        /// <summary>
        /// Keeps the reference it is given, and Criar forwards that same reference. Changes the
        /// caller makes to a mutable collection before Criar runs are therefore seen in the built
        /// object's input.
        /// </summary>
        public virtual ParametrosArquivoSpedFiscalFactory SetarCstCsosnNaoEscriturarIcms(IEnumerable<Int32> cstCsosnNaoEscriturarIcms) {
            this._cstCsosnNaoEscriturarIcms = cstCsosnNaoEscriturarIcms;
            return this;
        }
        /// <summary>
        /// Uses the same helper as SetarEmpresaReferencia. The outcome for a string that is not a
        /// valid id is whatever that helper returns.
        /// </summary>
        public virtual ParametrosArquivoSpedFiscalFactory SetarContabilistaReferencia(String contabilistaReferencia) {
            this._contabilistaReferencia = HelperObjectId.TryParseReferencia(contabilistaReferencia);
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarRegistroC130(Boolean escriturarRegistroC130) {
            this._escriturarRegistroC130 = escriturarRegistroC130;
            return this;
        }
        public virtual ParametrosArquivoSpedFiscalFactory SetarEscriturarBlocoG(Boolean escriturarBlocoG) {
            this._escriturarBlocoG = escriturarBlocoG;
            return this;
        }
        /// <summary>
        /// Creates a new ParametrosArquivoSpedFiscal from the fields as they stand. It does not
        /// check combinations, such as a block flag set while its related options are left at
        /// defaults. The thirty-four fields plus Id go in by position, and many neighbours share a
        /// type, for example _escriturarBlocoC, _escriturarBlocoD and _escriturarBlocoE. A
        /// misplaced argument therefore compiles and silently swaps options.
        /// </summary>
        public virtual ParametrosArquivoSpedFiscal Criar() {
            return new ParametrosArquivoSpedFiscal(this._empresaReferencia, this._finalidadeSpedFiscal, this._perfilSpedFiscal, this._modalidadeSpedFiscal, this._atividadePreponderanteSpedFiscal, this._escriturarBlocoC, this._escriturarBlocoD, this._escriturarBlocoE, this._codigoReceita, this._escriturarBloco1, this._registroC100eC170, this._escriturarRegistroC176, this._escriturarBlocoH, this._motivoInventarioSpedFiscal, this._contribuinteIpi, this._valorEscriturarInventario, this._zerarValoresIcmsEntradas, this._escriturarRegistro1400, this._escriturarRegistro0221, this._escriturarRegistro1900, this._indicadorOutraOperacaoICMS, this._descricaoComplementarOutraOperacaoIcmsRegistro1900, this._codigoAjustaSubApuracaoCreditoRegistro1921, this._codigoAjustaSubApuracaoDebitoRegistro1921, this._classificacaoContribuintesIPISpedFiscal, this._indicadorTipoLayoutAdotadoBlocoK, this._valorSaldoCredorAnterior, this._escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria, this._escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado, this._escriturarIcmsStNotaEmissaoPropria, this._cstCsosnNaoEscriturarIcms, this._contabilistaReferencia, this._escriturarRegistroC130, this._escriturarBlocoG, this.Id);
        }
    }
}
