/*
 * Builds an Ifood configuration from loosely typed Tipo values. Each Setar method checks that its
 * input is the expected subtype (Texto, DataHora or Boleano), then wraps that subtype's Valor in a
 * specific value class and keeps it in a field. Every setter returns the same factory, so calls
 * can be chained in any order before Criar. Criar hands all nine held fields to the Ifood
 * constructor. A field whose setter was never called, or was given null or the wrong subtype, is
 * passed as null.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood
{
    public class GrupoConfiguracaoIfoodFactory
    {
        /// <summary>
        /// These fields are the only state shared between the setters and Criar. A later successful
        /// call to the same setter replaces the earlier value; a rejected input leaves it
        /// untouched.
        /// </summary>
        private MerchantId _merchantId;
        private UserCode _userCode;
        private AuthorizationCodeVerifier _authorizationCodeVerifier;
        private AccessToken _accessToken;
        private RefreshToken _refreshToken;
        private AccessTokenExpirationTime _accessTokenExpirationTime;
        private ConfirmarAutomaticamente _confirmarAutomaticamente;
        private ImprimirAoConfirmar _imprimirAoConfirmar;
        private IsRestaurante _isRestaurante;

        /// <summary>
        /// Only a DataHora is accepted, and its Valor becomes the AccessTokenExpirationTime. For
        /// example, passing a Texto leaves _accessTokenExpirationTime as it was, null if never set.
        /// </summary>
        public virtual GrupoConfiguracaoIfoodFactory SetarAccessTokenExpirationTime(Tipo accessTokenCreationTime)
        {
            if (!HelperObject.IsNull(accessTokenCreationTime))
            {
                // The as cast yields null instead of throwing when the runtime type differs, so
                // the inner check is what filters out mismatched subtypes.
                var accessTokenCreationTimeDataHora = accessTokenCreationTime as DataHora;
                if (!HelperObject.IsNull(accessTokenCreationTimeDataHora))
                {
                    _accessTokenExpirationTime = new AccessTokenExpirationTime(accessTokenCreationTimeDataHora.Valor);
                }
            }

            // Returning this on every path, including rejected input, keeps a chain of Setar calls
            // unbroken.
            return this;
        }

        /// <summary>
        /// Like the other Texto-based setters below, this copies only the Valor string into a new
        /// wrapper. The Tipo object itself is not stored.
        /// </summary>
        public virtual GrupoConfiguracaoIfoodFactory SetarRefreshToken(Tipo refreshToken)
        {
            if (!HelperObject.IsNull(refreshToken))
            {
                var refreshTokenTexto = refreshToken as Texto;
                if (!HelperObject.IsNull(refreshTokenTexto))
                {
                    _refreshToken = new RefreshToken(refreshTokenTexto.Valor);
                }
            }
            return this;
        }
        public virtual GrupoConfiguracaoIfoodFactory SetarAccessToken(Tipo accessToken)
        {
            if (!HelperObject.IsNull(accessToken))
            {
                var accessTokenTexto = accessToken as Texto;
                if (!HelperObject.IsNull(accessTokenTexto))
                {
                    _accessToken = new AccessToken(accessTokenTexto.Valor);
                }
            }
            return this;
        }

        public virtual GrupoConfiguracaoIfoodFactory SetarAuthorizationCodeVerifier(Tipo authorizationCodeVerifier)
        {
            if (!HelperObject.IsNull(authorizationCodeVerifier))
            {
                var authorizationCodeVerifierTexto = authorizationCodeVerifier as Texto;
                if (!HelperObject.IsNull(authorizationCodeVerifierTexto))
                {
                    _authorizationCodeVerifier = new AuthorizationCodeVerifier(authorizationCodeVerifierTexto.Valor);
                }
            }
            return this;
        }
        public virtual GrupoConfiguracaoIfoodFactory SetarUserCode(Tipo userCode)
        {
            if (!HelperObject.IsNull(userCode))
            {
                var userCodeTexto = userCode as Texto;
                if (!HelperObject.IsNull(userCodeTexto))
                {
                    _userCode = new UserCode(userCodeTexto.Valor);
                }
            }
            return this;
        }
        /// <summary>
        /// Calling SetarMerchantId twice with valid Texto inputs keeps only the second value.
        /// </summary>
        public virtual GrupoConfiguracaoIfoodFactory SetarMerchantId(Tipo merchantId)
        {
            if (!HelperObject.IsNull(merchantId))
            {
                var merchantIdTexto = merchantId as Texto;
                if (!HelperObject.IsNull(merchantIdTexto))
                {
                    _merchantId = new MerchantId(merchantIdTexto.Valor);
                }
            }
            return this;
        }
        
        /// <summary>
        /// The three Boleano-based setters follow the same rule. A Texto or DataHora input, even
        /// one holding a value that reads as true or false, is ignored.
        /// </summary>
        public virtual GrupoConfiguracaoIfoodFactory SetarConfirmarAutomaticamente(Tipo confirmarAutomaticamente)
        {
            if (!HelperObject.IsNull(confirmarAutomaticamente))
            {
                var confirmarAutomaticamenteBoleano = confirmarAutomaticamente as Boleano;
                if (!HelperObject.IsNull(confirmarAutomaticamenteBoleano))
                {
                    _confirmarAutomaticamente = new ConfirmarAutomaticamente(confirmarAutomaticamenteBoleano.Valor);
                }
            }
            return this;
        }

        public virtual GrupoConfiguracaoIfoodFactory SetarImprimirAoConfirmar(Tipo imprimirAoConfirmar)
        {
            if (!HelperObject.IsNull(imprimirAoConfirmar))
            {
                var imprimirAoConfirmarBoleano = imprimirAoConfirmar as Boleano;
                if (!HelperObject.IsNull(imprimirAoConfirmarBoleano))
                {
                    _imprimirAoConfirmar = new ImprimirAoConfirmar(imprimirAoConfirmarBoleano.Valor);
                }
            }
            return this;
        }

        public virtual GrupoConfiguracaoIfoodFactory SetarIsRestaurante(Tipo isRestaurante)
        {
            if (!HelperObject.IsNull(isRestaurante))
            {
                var isRestauranteBoleano = isRestaurante as Boleano;
                if (!HelperObject.IsNull(isRestauranteBoleano))
                {
                    _isRestaurante = new IsRestaurante(isRestauranteBoleano.Valor);
                }
            }
            return this;
        }

        /// <summary>
        /// Criar does not clear the fields, so repeated calls build separate Ifood objects from the
        /// same held values. Calling it before any setter passes nine nulls.
        /// </summary>
        public virtual Ifood Criar()
        {
            return new Ifood(_merchantId, _userCode, _authorizationCodeVerifier, _accessToken, _refreshToken,
                _accessTokenExpirationTime, _confirmarAutomaticamente, _imprimirAoConfirmar, _isRestaurante);
        }
    }
}
