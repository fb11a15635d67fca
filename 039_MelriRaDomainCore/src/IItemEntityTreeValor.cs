/*
 * Node with a code and value but no description, whose Itens are IItemAgrupamento nodes.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Core
{
    public interface IItemEntityTreeValor
    {
        string CodigoUnico { get; }

        decimal Valor { get; }

        IEnumerable<IItemAgrupamento> Itens { get; }
    }
}
