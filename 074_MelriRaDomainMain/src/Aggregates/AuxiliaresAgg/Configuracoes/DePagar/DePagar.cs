/*
 * Holds a user name, a password, two tokens and a token expiry as settings of a configuration
 * group, and turns them into the Credentials object used by the ApiDePagar authentication classes.
 */
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Authentication;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.DePagar
{
    public partial class DePagar : GrupoConfiguracao
    {
        public DePagar()
        {
        }

        public virtual UserName UserName { get; protected set; }

        public virtual Password Password { get; protected set; }

        public virtual AccessToken AccessToken { get; protected set; }

        public virtual Token Token { get; protected set; }

        public virtual AccessTokenExpirationTime AccessTokenExpirationTime { get; protected set; }

        /// <summary>
        /// Builds the credentials fluently and trims surrounding whitespace from each text value,
        /// while the expiry passes unchanged. Every property and each text Valor must be non-null,
        /// or Trim throws.
        /// </summary>
        public virtual Credentials GetCredentials()
        {
            return Credentials.Criar()
                .ComUsername(this.UserName.Valor.Trim())
                .ComPassword(this.Password.Valor.Trim())
                .ComToken(this.Token.Valor.Trim())
                .ComAcessToken(this.AccessToken.Valor.Trim())
                .ComExpirationTime(this.AccessTokenExpirationTime.Valor);
        }
    }
}
