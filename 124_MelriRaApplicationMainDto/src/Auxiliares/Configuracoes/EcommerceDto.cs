/*
 * Groups the e-commerce integration settings: a URL and token as TextoDto, two automatic
 * synchronization switches and an interval as InteiroDto. As in the other configuration classes,
 * each field starts as its ...Null subclass and NullGuard rejects null assignments, so a read
 * never yields null.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    [NullGuard.NullGuard(NullGuard.ValidationFlags.Arguments | NullGuard.ValidationFlags.NonPublic | NullGuard.ValidationFlags.Properties
                            | NullGuard.ValidationFlags.Returns | NullGuard.ValidationFlags.NonPublicProperties | NullGuard.ValidationFlags.PublicProperties)]
    public class EcommerceDto
    {
        private TextoDto _url = new TextoDtoNull();
        private TextoDto _token = new TextoDtoNull();
        private BoleanoDto _sincronizarQuantidadesAutomaticamente = new BoleanoDtoNull();
        private BoleanoDto _sincronizarPrecosAutomaticamente = new BoleanoDtoNull();
        /// <summary>
        /// The interval is held apart from the two switches; this class neither checks it against
        /// SincronizarQuantidadesAutomaticamente nor fixes its unit or range.
        /// </summary>
        private InteiroDto _intervaloSincronizarQuantidadesAutomaticamente = new InteiroDtoNull();

        public TextoDto Url
        {
            get => _url;
            set => _url = value;
        }

        public TextoDto Token
        {
            get => _token;
            set => _token = value;
        }

        public BoleanoDto SincronizarQuantidadesAutomaticamente
        {
            get => _sincronizarQuantidadesAutomaticamente;
            set => _sincronizarQuantidadesAutomaticamente = value;
        }

        public BoleanoDto SincronizarPrecosAutomaticamente
        {
            get => _sincronizarPrecosAutomaticamente;
            set => _sincronizarPrecosAutomaticamente = value;
        }

        public InteiroDto IntervaloSincronizarQuantidadesAutomaticamente
        {
            get => _intervaloSincronizarQuantidadesAutomaticamente;
            set => _intervaloSincronizarQuantidadesAutomaticamente = value;
        }
    }
}
