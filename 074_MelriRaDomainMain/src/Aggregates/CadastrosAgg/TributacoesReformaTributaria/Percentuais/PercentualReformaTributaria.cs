/*
 * Base for IBS/CBS tax-reform percentage records. A derived class passes a tax situation, a
 * referenced fiscal-operation id and the IBS/CBS settings to the protected constructor, which
 * validates the first two before storing everything. The fiscal operation is held only as an id
 * until PreencherOperacaoFiscal resolves it from a supplied collection into OperacaoFiscal, a
 * property that ShouldSerializeOperacaoFiscal excludes from serialization.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais
{
    public abstract class PercentualReformaTributaria : IPercentualReformaTributaria
    {
        #region Construtores

        /// <summary>
        /// Leaves every property at its default, so SituacaoTributaria is null and Gravou is false,
        /// unlike the protected constructor.
        /// </summary>
        public PercentualReformaTributaria()
        {
        }

        protected PercentualReformaTributaria(ISituacaoTributariaReformaTributaria situacaoTributaria, ObjectId operacaoFiscalReferencia, string observacao,
                                              ClassificacaoTributariaIbsCbs classificacaoTributariaIbsCbs, bool indicadorDeDoacao, decimal valorIbsASerEstornado,
                                              decimal valorCbsASerEstornado, bool gerarGrupoOperacoesAreasIncentivadas,
                                              GrupoOperacoesAreasIncentivadas grupoOperacoesAreasIncentivadas)
        {
            // The message uses the property name and the runtime derived type name, not the
            // parameter name.
            AssertionConcern.AssertArgumentNotNull(situacaoTributaria, Messages.exception_NaoPodeSerNulo.FormatIoC(nameof(SituacaoTributaria), GetType().Name));
            // A default or empty ObjectId is rejected here, so every instance built through this
            // constructor has a usable id for PreencherOperacaoFiscal to match.
            AssertionConcern.AssertArgumentFalse(operacaoFiscalReferencia.IsDefaultOrEmpty(), Messages.exception_Invalido.FormatIoC(nameof(OperacaoFiscal), GetType().Name));

            SituacaoTributaria = situacaoTributaria;
            OperacaoFiscalReferencia = operacaoFiscalReferencia;
            Observacao = observacao;
            ClassificacaoTributariaIbsCbs = classificacaoTributariaIbsCbs;
            // Only this constructor sets Gravou to true.
            Gravou = true;
            IndicadorDeDoacao = indicadorDeDoacao;
            ValorIbsASerEstornado = valorIbsASerEstornado;
            ValorCbsASerEstornado = valorCbsASerEstornado;
            GerarGrupoOperacoesAreasIncentivadas = gerarGrupoOperacoesAreasIncentivadas;
            GrupoOperacoesAreasIncentivadas = grupoOperacoesAreasIncentivadas;
        }

        #endregion Construtores

        #region Propriedades

        public virtual ISituacaoTributariaReformaTributaria SituacaoTributaria { get; protected set; }
        public virtual ObjectId OperacaoFiscalReferencia { get; protected set; }
        public virtual ClassificacaoTributariaIbsCbs ClassificacaoTributariaIbsCbs { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual bool Gravou { get; protected set; }
        public virtual bool IndicadorDeDoacao { get; protected set; }
        public virtual bool GerarGrupoOperacoesAreasIncentivadas { get; protected set; }
        public virtual GrupoOperacoesAreasIncentivadas GrupoOperacoesAreasIncentivadas { get; protected set; }
        public virtual decimal ValorIbsASerEstornado { get; protected set; }
        public virtual decimal ValorCbsASerEstornado { get; protected set; }

        #endregion Propriedades

        #region Métodos

        /// <summary>
        /// Returns the runtime type name of the tax situation, not of this object, so it needs
        /// SituacaoTributaria to be set.
        /// </summary>
        public override string ToString() => "{0}".FormatIoC(SituacaoTributaria.GetType().Name);

        /// <summary>
        /// Does nothing here, so derived classes that need the document item must override it.
        /// </summary>
        public virtual void SetarItem(IItemDocumentoAuxiliar item) { }

        #endregion Métodos

        #region OperacaoFiscal

        public virtual OperacaoFiscal OperacaoFiscal { get; protected set; }

        /// <summary>
        /// Always returns false, so serializers that follow the ShouldSerialize naming convention
        /// persist only OperacaoFiscalReferencia and not the resolved object.
        /// </summary>
        public virtual bool ShouldSerializeOperacaoFiscal() => false;

        public virtual void PreencherOperacaoFiscal(IEnumerable<OperacaoFiscal> operacoesFiscais)
        {
            // Matches on Id. If no operation matches, the property becomes null; if several match,
            // the first in enumeration order wins. A null collection makes FirstOrDefault throw.
            OperacaoFiscal = operacoesFiscais.FirstOrDefault(a => a.Id.Equals(OperacaoFiscalReferencia));
        }

        #endregion OperacaoFiscal
    }
}
