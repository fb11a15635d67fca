/*
 * Identity of a user: authentication type and state, user and company identifiers, a token, roles
 * as a read-only map from string keys to role-name arrays, and a separate array of emitter roles.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IUsuarioIdentity
    {
        string AuthenticationType { get; }
        string IdEmpresa { get; }
        string IdToken { get; }
        bool IsAuthenticated { get; }
        string Name { get; }
        string NomeUsuario { get; }
        IReadOnlyDictionary<string, string[]> Roles { get; }
        string[] RolesEmitente { get; }
    }
}
