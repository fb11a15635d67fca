/*
 * Holds only a company id and a user name, both supplied at construction. Every other member has a
 * fixed default: empty strings, an empty role array, an empty role dictionary, and
 * `IsAuthenticated` always false.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class UsuarioIdentity: IUsuarioIdentity
    {
        public string AuthenticationType { get; } = string.Empty;
        public string IdToken { get; }= string.Empty;
        public string Name { get; } = string.Empty;
        public string[] RolesEmitente { get; } = new string[0];

        public UsuarioIdentity(string idEmpresa, string nomeUsuario)
        {
            IdEmpresa = idEmpresa;
            NomeUsuario = nomeUsuario;
        }   

        public string IdEmpresa { get; }  
        public bool IsAuthenticated { get; }
        public string NomeUsuario { get; }
        public IReadOnlyDictionary<string, string[]> Roles { get; } = new Dictionary<string, string[]>();
    }
}
