/*
 * Holds one company's settings for generating a SPED Fiscal file: which blocks and registers to
 * write, the profile, purpose and activity codes, the inventory options and a few ICMS and IPI
 * adjustments. The full constructor checks only the company reference and then copies every
 * argument into a property. The parameterless constructor skips that check and leaves every
 * property at its default. Setters are protected, so once an instance is built, only this class or
 * a subclass can change its values.
 */
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Collections.Generic;
using Enum = MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais
{
    [CollectionName("ParametrosArquivoSpedFiscal")]
    public class ParametrosArquivoSpedFiscal : EntityBase, IEntityEmpresa
    {
        #region Propriedades

        /// <summary>
        /// This index is on the company reference, the one field the full constructor refuses to
        /// accept as default or empty.
        /// </summary>
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        /// <summary>
        /// The declaration order of the properties does not match the constructor's parameter
        /// order; this property is set from the sixteenth parameter, not the first.
        /// </summary>
        public virtual Enum.ValorEscriturarInventario ValorEscriturarInventario { get; protected set; }        
        public virtual Enum.FinalidadeSpedFiscal FinalidadeSpedFiscal { get; protected set; }
        public virtual Enum.PerfilSpedFiscal PerfilSpedFiscal { get; protected set; }
        public virtual Enum.ModalidadeSpedFiscal ModalidadeSpedFiscal { get; protected set; }
        public virtual Enum.AtividadePreponderanteSpedFiscal AtividadePreponderanteSpedFiscal { get; protected set; }
        public virtual bool EscriturarBlocoC { get; protected set; }
        public virtual bool EscriturarBlocoD { get; protected set; }
        public virtual bool EscriturarBlocoE { get; protected set; }
        public virtual bool EscriturarBlocoG { get; protected set; }
        /// <summary>
        /// Stored exactly as passed, with no format or null check, unlike the company reference.
        /// </summary>
        public virtual string CodigoReceita { get; protected set; }
        public virtual bool EscriturarBloco1 { get; protected set; }
        public virtual Enum.RegistroC100eC170 RegistroC100eC170 { get; protected set; }
        public virtual bool EscriturarRegistroC176 { get; protected set; }
        public virtual bool EscriturarBlocoH { get; protected set; }
        public virtual Enum.MotivoInventarioSpedFiscal MotivoInventarioSpedFiscal { get; protected set; }
        public virtual bool ContribuinteIpi { get; protected set; }
        public virtual bool ZerarValoresIcmsEntradas { get; protected set; }
        public virtual bool EscriturarRegistro1400 { get; protected set; }
        public virtual bool EscriturarRegistro0221 { get; protected set; }
        public virtual bool EscriturarRegistro1900 { get; protected set; }
        public virtual Enum.IndicadorOutraOperacaoICMS IndicadorOutraOperacaoIcmsRegistro1900 { get; protected set; }
        public virtual string DescricaoComplementarOutraOperacaoIcmsRegistro1900 { get; protected set; }
        /// <summary>
        /// Filled from the constructor parameter named codigoAjustaSubApuracaoCreditoRegistro1900.
        /// Despite the different register number in the names, that argument ends up here.
        /// </summary>
        public virtual string CodigoAjustaSubApuracaoCreditoRegistro1921 { get; protected set; }
        /// <summary>
        /// Filled from codigoAjustaSubApuracaoDebitoRegistro1900, the debit counterpart of the
        /// previous property.
        /// </summary>
        public virtual string CodigoAjustaSubApuracaoDebitoRegistro1921 { get; protected set; }
        public virtual Enum.ClassificacaoContribuintesIPISpedFiscal ClassificacaoContribuintesIPISpedFiscal { get; protected set; }
        public virtual Enum.IndicadorTipoLayoutAdotadoBlocoK IndicadorTipoLayoutAdotadoBlocoK { get; protected set; }
        /// <summary>
        /// Stored unchecked, so any decimal value is kept as given, including zero or a negative
        /// value.
        /// </summary>
        public virtual decimal ValorSaldoCredorAnterior { get; protected set; }
        public virtual bool EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria { get; protected set; }
        public virtual bool EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado { get; protected set; }
        public virtual bool EscriturarIcmsStNotaEmissaoPropria { get; protected set; }
        /// <summary>
        /// The constructor keeps the sequence reference it receives, without copying it. A lazily
        /// evaluated sequence is evaluated again on every enumeration, and a null argument stays
        /// null.
        /// </summary>
        public virtual IEnumerable<int> CstCsosnNaoEscriturarIcms { get; protected set; }
        /// <summary>
        /// Unlike EmpresaReferencia, this reference is not checked, so a default ObjectId is
        /// accepted.
        /// </summary>
        public virtual ObjectId ContabilistaReferencia { get; protected set; }
        public virtual bool EscriturarRegistroC130 { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Arguments are positional and many neighbouring parameters are bools, so swapping two of
        /// them still compiles and silently sets the wrong flag. Named arguments make calls safer.
        /// The optional id goes to the base constructor before any of the body runs.
        /// </summary>
        public ParametrosArquivoSpedFiscal(
            ObjectId empresaReferencia,
            Enum.FinalidadeSpedFiscal finalidadeSpedFiscal, 
            Enum.PerfilSpedFiscal perfilSpedFiscal, 
            Enum.ModalidadeSpedFiscal modalidadeSpedFiscal, 
            Enum.AtividadePreponderanteSpedFiscal atividadePreponderanteSpedFiscal, 
            bool escriturarBlocoC, 
            bool escriturarBlocoD, 
            bool escriturarBlocoE, 
            string codigoReceita, 
            bool escriturarBloco1,
            Enum.RegistroC100eC170 registroC100eC170, 
            bool escriturarRegistroC176, 
            bool escriturarBlocoH, 
            Enum.MotivoInventarioSpedFiscal motivoInventarioSpedFiscal, 
            bool contribuinteIpi, 
            Enum.ValorEscriturarInventario valorEscriturarInventario, 
            bool zerarValoresIcmsEntradas, 
            bool escriturarRegistro1400, 
            bool escriturarRegistro0221, 
            bool escriturarRegistro1900, 
            Enum.IndicadorOutraOperacaoICMS indicadorOutraOperacaoIcmsRegistro1900, 
            string descricaoComplementarOutraOperacaoIcmsRegistro1900, 
            string codigoAjustaSubApuracaoCreditoRegistro1900, 
            string codigoAjustaSubApuracaoDebitoRegistro1900, 
            Enum.ClassificacaoContribuintesIPISpedFiscal classificacaoContribuintesIpiSpedFiscal, 
            Enum.IndicadorTipoLayoutAdotadoBlocoK indicadorTipoLayoutAdotadoBlocoK, 
            decimal valorSaldoCredorAnterior, 
            bool escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria, 
            bool escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado, 
            bool escriturarIcmsStNotaEmissaoPropria,
            IEnumerable<int> cstCsosnNaoEscriturarIcms, 
            ObjectId contabilistaReferencia, 
            bool escriturarRegistroC130, 
            bool escriturarBlocoG,
            ObjectId id = default(ObjectId))
            : base(id)
        {
            // Runs before any property is set, passing the helper a message built from the
            // property name and GetType().Name. Because GetType() returns the runtime type, a
            // subclass reports its own name.
            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Resources.Messages.exception_Invalido, "EmpresaReferencia", GetType().Name));
            EmpresaReferencia = empresaReferencia;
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
            MotivoInventarioSpedFiscal = motivoInventarioSpedFiscal;
            ContribuinteIpi = contribuinteIpi;
            // ValorEscriturarInventario comes from the argument after contribuinteIpi, so it sits
            // in the middle of the list even though it is declared first.
            ValorEscriturarInventario = valorEscriturarInventario;
            ZerarValoresIcmsEntradas = zerarValoresIcmsEntradas;
            EscriturarRegistro1400 = escriturarRegistro1400;
            EscriturarRegistro0221 = escriturarRegistro0221;
            EscriturarRegistro1900 = escriturarRegistro1900;
            IndicadorOutraOperacaoIcmsRegistro1900 = indicadorOutraOperacaoIcmsRegistro1900;
            DescricaoComplementarOutraOperacaoIcmsRegistro1900 = descricaoComplementarOutraOperacaoIcmsRegistro1900;
            // The parameters named with register 1900 feed the properties named with register
            // 1921, here and on the next line.
            CodigoAjustaSubApuracaoCreditoRegistro1921 = codigoAjustaSubApuracaoCreditoRegistro1900;
            CodigoAjustaSubApuracaoDebitoRegistro1921 = codigoAjustaSubApuracaoDebitoRegistro1900;
            ClassificacaoContribuintesIPISpedFiscal = classificacaoContribuintesIpiSpedFiscal;
            IndicadorTipoLayoutAdotadoBlocoK = indicadorTipoLayoutAdotadoBlocoK;
            ValorSaldoCredorAnterior = valorSaldoCredorAnterior;
            EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria = escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteSituacaoTributaria;
            EscriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado = escriturarMudancaDeFormaDeTributacaoDaMercadoriaSomenteTributado;
            EscriturarIcmsStNotaEmissaoPropria = escriturarIcmsStNotaEmissaoPropria;
            // Stores the same IEnumerable instance the caller passed, so changes the caller makes
            // to that collection afterwards show up through this property.
            CstCsosnNaoEscriturarIcms = cstCsosnNaoEscriturarIcms;
            ContabilistaReferencia = contabilistaReferencia;
            EscriturarRegistroC130 = escriturarRegistroC130;
            // EscriturarBlocoG is declared with the other block flags but is the last required
            // parameter, after escriturarRegistroC130.
            EscriturarBlocoG = escriturarBlocoG;
        }

        /// <summary>
        /// Skips the company-reference check, so an instance built this way has a default
        /// EmpresaReferencia, null strings and sequence, and zero or first-member values for every
        /// enum, bool and decimal property.
        /// </summary>
        public ParametrosArquivoSpedFiscal() : base()
        {

        }

        #endregion
    }
}
