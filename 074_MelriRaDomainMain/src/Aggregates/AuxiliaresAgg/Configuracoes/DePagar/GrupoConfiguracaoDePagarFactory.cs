/*
 * Collects generic configuration values and assembles them into a DePagar group. Each setter takes
 * the base Tipo and checks that it is the expected subtype. Only then does it wrap the value in
 * the matching setting type. Setters return the factory, so calls chain before Criar.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.DePagar
{
    public class GrupoConfiguracaoDePagarFactory
    {
        private UserName _userName;
        private Password _password;
        private Token _token;
        private AccessToken _accessToken;
        private AccessTokenExpirationTime _accessTokenExpirationTime;

        public virtual GrupoConfiguracaoDePagarFactory SetarUserName(Tipo userName)
        {
            // Any other subtype, or null, leaves the field unchanged without error, so a wrongly
            // typed value appears later only as a missing setting.
            if (userName as Texto != null)
            {
                this._userName = new UserName((userName as Texto).Valor);
            }

            return this;
        }

        public virtual GrupoConfiguracaoDePagarFactory SetarPassword(Tipo password)
        {
            if (password as Senha != null)
            {
                // Uses the decrypted value of the Senha, so the Password holds the plain text that
                // GetCredentials sends.
                this._password = new Password((password as Senha).ValorDescifrado);
            }

            return this;
        }

        /// <summary>
        /// Stores its value as Token, while SetarToken stores its value as AccessToken.
        /// </summary>
        public virtual GrupoConfiguracaoDePagarFactory SetarAccessToken(Tipo token)
        {
            if (token as Texto != null)
            {
                this._token = new Token((token as Texto).Valor);
            }

            return this;
        }

        public virtual GrupoConfiguracaoDePagarFactory SetarToken(Tipo accessToken)
        {
            if (accessToken as Texto != null)
            {
                this._accessToken = new AccessToken((accessToken as Texto).Valor);
            }

            return this;
        }

        public virtual GrupoConfiguracaoDePagarFactory SetarAccessTokenExpirationTime(Tipo accessTokenCreationTime)
        {
            if (accessTokenCreationTime as DataHora != null)
            {
                this._accessTokenExpirationTime = new AccessTokenExpirationTime((accessTokenCreationTime as DataHora).Valor);
            }

            return this;
        }

        /// <summary>
        /// Fields never set are passed as null, in the order user name, password, token, access
        /// token, expiry.
        /// </summary>
        public virtual DePagar Criar()
        {
            return new DePagar(this._userName, this._password, this._token, this._accessToken, this._accessTokenExpirationTime);
        }
    }
}
