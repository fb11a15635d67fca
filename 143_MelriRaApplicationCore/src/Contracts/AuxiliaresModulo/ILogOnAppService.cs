/*
 * Declares log-on from a user name and that user's PerfilEmpresa profiles, returning a string;
 * idToken defaults to an empty string when omitted.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ILogOnAppService
    {
        string ExecutarLogOn(string nomeUsuario, IEnumerable<PerfilEmpresa> perfis, string idToken = "");
    }
}
