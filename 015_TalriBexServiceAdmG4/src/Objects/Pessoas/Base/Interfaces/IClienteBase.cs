/*
 * Read-only customer fields: last sale date, credit limit, assigned salesperson and foreign
 * identifier.
 */
using System;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces
{
    public interface IClienteBase
    {
        DateTime Ultima_Venda { get; }
        double Limite_Credito { get; }
        string Vendedor { get; }
        string Id_Estrangeiro { get; }
    }
}
