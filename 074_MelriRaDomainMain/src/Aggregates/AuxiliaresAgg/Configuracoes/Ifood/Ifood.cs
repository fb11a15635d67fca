/*
 * Groups the Ifood settings as one GrupoConfiguracao and turns them into a Credentials object for
 * the authentication client. GetCredentials reads the token, code and expiry settings and trims
 * each text value on the way. IsRestaurante falls back to true whenever nothing has been stored
 * for it.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood
{
    public class Ifood : GrupoConfiguracao
    {
        public virtual MerchantId MerchantId { get; protected set; }
        public virtual UserCode UserCode { get; protected set; }
        public virtual AuthorizationCodeVerifier AuthorizationCodeVerifier { get; protected set; }
        public virtual AccessToken AccessToken { get; protected set; }
        public virtual RefreshToken RefreshToken { get; protected set; }
        public virtual AccessTokenExpirationTime AccessTokenExpirationTime { get; protected set; }
        public virtual ConfirmarAutomaticamente ConfirmarAutomaticamente { get; protected set; }
        public virtual ImprimirAoConfirmar ImprimirAoConfirmar { get; protected set; }
        private IsRestaurante _IsRestaurante;        
        public virtual IsRestaurante IsRestaurante 
        {
            get 
            {
                // An unset backing field yields a new IsRestaurante(true) on every read. That
                // default is never stored, so _IsRestaurante stays null until
                // AtualizarIsRestaurante or the setter assigns a value.
                return _IsRestaurante ?? new IsRestaurante(true);
            }
            protected set 
            {
                _IsRestaurante = value;
            }
        }



        /// <summary>
        /// AccessToken, RefreshToken, UserCode, AuthorizationCodeVerifier and
        /// AccessTokenExpirationTime must all be set, and their text values must be non-null.
        /// Otherwise the Valor reads or the Trim calls throw a NullReferenceException.
        /// </summary>
        public virtual Credentials GetCredentials()
        {
            return Credentials.Criar()
                .ComAccessToken(AccessToken.Valor.Trim())
                .ComRefreshToken(RefreshToken.Valor.Trim())
                .ComAuthorizationCode(UserCode.Valor.Trim())
                .ComAuthorizationCodeVerifier(AuthorizationCodeVerifier.Valor.Trim())
                .ComIsRestaurante(IsRestaurante.Valor)
                .ComExpirationTime(AccessTokenExpirationTime.Valor);
        }

        public virtual void AtualizarIsRestaurante(IsRestaurante isRestaurante)
        {
            IsRestaurante = isRestaurante;
        }
 


        public Ifood() { }
    }
}
