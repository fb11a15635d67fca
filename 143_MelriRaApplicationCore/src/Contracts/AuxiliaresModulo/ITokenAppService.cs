/*
 * Contract for a registry of session tokens keyed by user name. It exposes the current token set
 * as an observable stream, along with members to add, validate, refresh and remove tokens.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ITokenAppService
    {
        IObservable<IEnumerable<IToken>> Tokens { get; }
        int ObterNumeroTokensOnline(string idEmpresa, string idToken = null);
        void SetarTimeOut(int minutos);
        string ObterIdDoToken(string nomeDeUsuario);
        bool TokenExiste(string nomeDeUsuario);
        string AdicionarToken(string idEmpresa, string nome, IReadOnlyDictionary<string, string[]> roles, string idToken = "");
        /// <summary>
        /// Refreshing a user's timeout also returns that token's role map.
        /// </summary>
        IReadOnlyDictionary<string, string[]> AtualizarTimeOut(string nomeDeUsuario);
        bool ValidarToken(string nomeDeUsuario, string idToken);
        void RemoverToken(string nome, string idToken);
        void RemoverToken(string nome);
    }
}
