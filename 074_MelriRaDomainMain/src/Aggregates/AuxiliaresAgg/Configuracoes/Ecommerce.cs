/*
 * Groups the settings for an e-commerce link: a URL and a token for the connection, flags for
 * automatic quantity and price synchronization, and an interval for quantity synchronization. Each
 * setting is its own wrapper type behind a property with a protected setter. Valido combines only
 * the URL and token checks into one readiness result.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Boleto.Interface;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public class Ecommerce : GrupoConfiguracao
    {
        private Url _Url;
        private Token _Token;
        /// <summary>
        /// The two synchronization flags and the interval take no part in Valido, so turning them
        /// on or off never changes whether the group counts as valid.
        /// </summary>
        private SincronizarQuantidadesAutomaticamente _SincronizarQuantidadesAutomaticamente;
        private SincronizarPrecosAutomaticamente _SincronizarPrecosAutomaticamente;
        private IntervaloSincronizarQuantidadesAutomaticamente _IntervaloSincronizarQuantidadesAutomaticamente;

        public virtual Url Url
        {
            get
            {
                return _Url;
            }
            protected set
            {
                _Url = value;
            }
        }

        public virtual Token Token
        {
            get
            {
                return _Token;
            }
            protected set
            {
                _Token = value;
            }
        }

        public virtual SincronizarQuantidadesAutomaticamente SincronizarQuantidadesAutomaticamente
        {
            get
            {
                return _SincronizarQuantidadesAutomaticamente;
            }
            protected set
            {
                _SincronizarQuantidadesAutomaticamente = value;
            }
        }

        public virtual SincronizarPrecosAutomaticamente SincronizarPrecosAutomaticamente
        {
            get
            {
                return _SincronizarPrecosAutomaticamente;
            }
            protected set
            {
                _SincronizarPrecosAutomaticamente = value;
            }
        }

        public virtual IntervaloSincronizarQuantidadesAutomaticamente IntervaloSincronizarQuantidadesAutomaticamente
        {
            get
            {
                return _IntervaloSincronizarQuantidadesAutomaticamente;
            }
            protected set
            {
                _IntervaloSincronizarQuantidadesAutomaticamente = value;
            }
        }

        /// <summary>
        /// True only when Url.Valido and Token.Valido both hold; for example, a URL of "x" with an
        /// empty token gives false. The parameterless constructor leaves Url and Token null, and
        /// reading Valido in that state throws NullReferenceException on Url.
        /// </summary>
        public virtual bool Valido
        {
            get { return Url.Valido && Token.Valido; }
        }

        public Ecommerce()
        {

        }

    }
}
