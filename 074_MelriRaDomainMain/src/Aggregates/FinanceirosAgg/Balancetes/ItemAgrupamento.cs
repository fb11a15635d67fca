/*
 * Fluent builder for a grouping entry that holds a code, a description, an amount and child
 * entries. Criar starts from an empty instance. Each Com method assigns its value on the receiver,
 * then returns a new copy made by Build from the receiver's current values.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes
{
    using MelriRa.Domain.Core;
    using System.Runtime.CompilerServices;

    public class ItemAgrupamento : IItemAgrupamento
    {
        #region Construtores       

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ItemAgrupamento()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ItemAgrupamento(string codigounico, string descricao, decimal valor, System.Collections.Generic.IEnumerable<IItemAgrupamento> itens)
        {
            CodigoUnico = codigounico;
            Descricao = descricao;
            Valor = valor;
            Itens = itens;
        }

        /// <summary>
        /// Copies the four current property values into a new instance; a subclass can override
        /// this to change what every Com method returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual ItemAgrupamento Build()
        {
            return new ItemAgrupamento(CodigoUnico, Descricao, Valor, Itens);
        }
        #endregion

        #region Propriedades

        public virtual string CodigoUnico { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public virtual string Descricao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public virtual decimal Valor { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public virtual System.Collections.Generic.IEnumerable<IItemAgrupamento> Itens { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]set; }

        #endregion

        #region Static

        /// <summary>
        /// Returns an instance whose CodigoUnico, Descricao and Itens are null and whose Valor is
        /// zero until the Com methods set them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ItemAgrupamento Criar()
        {
            return new ItemAgrupamento();
        }
        #endregion

        #region Métodos
        /// <summary>
        /// The receiver keeps the new value as well, so an earlier object in a chain changes too,
        /// not only the returned copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemAgrupamento ComCodigoUnico(string codigounico)
        {
            CodigoUnico = codigounico;

            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemAgrupamento ComDescricao(string descricao)
        {
            Descricao = descricao;

            return Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemAgrupamento ComValor(decimal valor)
        {
            Valor = valor;

            return Build();
        }

        /// <summary>
        /// Stores the sequence reference as given, and Build passes that same reference on, so
        /// receiver and copy share one sequence; covariance lets IEnumerable&lt;ItemAgrupamento&gt;
        /// fill the IEnumerable&lt;IItemAgrupamento&gt; property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ItemAgrupamento ComItens(System.Collections.Generic.IEnumerable<ItemAgrupamento> itens)
        {
            Itens = itens;

            return Build();
        }
        #endregion
    }
}
