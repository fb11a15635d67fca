/*
 * Read-only supplier data, exposing only the date of the last purchase.
 */
using System;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces
{
    public interface IFornecedorBase
    {
        DateTime Ultima_Compra { get; }
    }
}
