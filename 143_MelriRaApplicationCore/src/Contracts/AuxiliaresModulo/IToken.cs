/*
 * Contract for a per-company session token with an expiry, an online flag and a role map, each
 * changed only through the mutator methods, since the properties are get-only.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IToken
    {
        string IdEmpresa { get; }
        string Guid { get; }
        DateTime TimeOut { get; }
        bool OnLine { get; }
        IReadOnlyDictionary<string,string[]> Roles { get;  }
        void AtualizarTimeOut(int minutos = 20);
        void SetarOffLine();
        void AtualizarRoles(IReadOnlyDictionary<string, string[]> roles);
    }
}
