/*
 * Abstract base for NCM and NBS tax-code entries: the constructor validates and stores the code,
 * description, source, key and national and import rates, which serializable properties expose.
 * Before a subclass computes ValorFederal or ValorAproximadoImpostos, one of the SetarItem
 * overloads must copy the item's total and consumer indicator into the protected fields those
 * computations read. ObterValorConsumidorFinal lets a subclass count a value only for
 * final-consumer operations.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Runtime.Serialization;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using IItem = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.IItem;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Data.Core.Abstracts;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS
{
    [DataContract]
    public abstract class NCMNBS : IHybridObject
    {
        /// <summary>
        /// Null until SetarItem runs; read by ObterValorConsumidorFinal.
        /// </summary>
        protected IndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal;
        #region Decimais

        /// <summary>
        /// Item total copied in by SetarItem, zero before that.
        /// </summary>
        protected decimal Total;
        #endregion

        #region Métodos Abstratos

        public abstract decimal ValorFederal { get; }
        public abstract decimal ValorAproximadoImpostos { get; }
        public abstract string ToArquivo();

        #endregion

        #region Construtores

        /// <summary>
        /// Codigo, Descricao and Fonte must have at least one character or the assertion fails with
        /// an exception_Invalido message naming the field and the concrete type; chave and the
        /// rates are stored unchecked.
        /// </summary>
        protected NCMNBS(string codigo, string descricao, decimal aliquotaNacional, decimal aliquotaImportacao, string fonte, string chave)
        {
            AssertionConcern.AssertArgumentLength(codigo, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Codigo", GetType().Name));

            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));

            AssertionConcern.AssertArgumentLength(fonte, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Fonte", GetType().Name));

            Codigo = codigo;

            Descricao = descricao;

            AliquotaNacional = aliquotaNacional;

            AliquotaImportacao = aliquotaImportacao;

            Fonte = fonte;

            Chave = chave;

        }

        #endregion

        #region Propriedades

        [DataMember]
        public virtual string Codigo { get; protected set; }

        [DataMember]
        public virtual string Descricao { get; protected set; }

        [DataMember]
        public virtual decimal AliquotaNacional { get; protected set; }

        [DataMember]
        public virtual decimal AliquotaImportacao { get; protected set; }

        [DataMember]
        public virtual string Fonte { get; protected set; }

        [DataMember]
        public virtual string Chave { get; protected set; }

        /// <summary>
        /// Base entries are never editable; a subclass may override this.
        /// </summary>
        public virtual bool Editavel => false;

        #endregion

        #region Métodos

        /// <summary>
        /// Passes valor through only for a final-consumer operation: with valor 12.50 and a
        /// ConsumidorFinal indicator the result is 12.50, while a null or any other indicator gives
        /// 0.
        /// </summary>
        protected virtual decimal ObterValorConsumidorFinal(decimal valor)
        {
            return IndicadorOperacaoConsumidorFinal != null && HelperObject.Is<ConsumidorFinal>(IndicadorOperacaoConsumidorFinal) ? valor : decimal.Zero;
        }

        #endregion

        #region Set

        public virtual void SetarItem(IItemNcmNbs item)
        {
            Total = item.Total;
            IndicadorOperacaoConsumidorFinal = (IndicadorOperacaoConsumidorFinal)item.IndicadorOperacaoConsumidorFinal;
        }

        /// <summary>
        /// Same copy as the IItemNcmNbs overload, taking a movement item instead.
        /// </summary>
        public virtual void SetarItem(IItem item)
        {
            Total = item.Total;
            IndicadorOperacaoConsumidorFinal = (IndicadorOperacaoConsumidorFinal)item.IndicadorOperacaoConsumidorFinal;
        }

        #endregion
    }
}
