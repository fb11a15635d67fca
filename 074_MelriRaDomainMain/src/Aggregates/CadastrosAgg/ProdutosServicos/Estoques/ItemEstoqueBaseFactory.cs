/*
 * Fluent builder base for stock items. Each Setar method stores one value in a protected field for
 * subclasses to read. It returns this cast to T, so calls can be chained in any order.
 */
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting.Helper;

using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    /// <summary>
    /// The self-referencing constraint on T lets (T)this return the concrete builder type.
    /// </summary>
    public abstract class ItemEstoqueBaseFactory<T> : EntityBaseFactory<T> where T : ItemEstoqueBaseFactory<T>
    {
        protected decimal Quantidade;
        protected bool UsaSerial;
        protected IEnumerable<ItemEstoqueSerial> Seriais;

        public virtual T SetarQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return (T)this;
        }

        public virtual T SetarUsaSerial(bool usaSerial)
        {
            UsaSerial = usaSerial;
            return (T)this;
        }

        public virtual T SetarSeriais(IEnumerable<ItemEstoqueSerial> seriais)
        {
            // The sequence is passed through ToListEmptyWhenNull when set, not kept as given.
            Seriais = seriais.ToListEmptyWhenNull();
            return (T)this;
        }
    }
}
