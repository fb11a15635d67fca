/*
 * Tree node with a code, description and value, whose Itens are nodes of the same type.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Core
{
    public interface IItemAgrupamento
    {
        string CodigoUnico { get; }

        string Descricao { get; }

        decimal Valor { get; }

        IEnumerable<IItemAgrupamento> Itens { get; }
    }
}
