/*
 * Ad image holding a single Url, created only through the static Criar and the fluent ComUrl
 * because both constructors are private. Criar starts from an instance whose Url is null.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    // https://developers.mercadolivre.com.br/pt_br/envio-de-fotos
    // https://developers.mercadolivre.com.br/pt_br/catalogo-produtos#Adicionar-imagens-aos-produtos
    public class ImagemAnuncio
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ImagemAnuncio()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ImagemAnuncio(string url)
        {
            Url = url;
        }

        public virtual string Url { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ImagemAnuncio Criar()
        {
            return new ImagemAnuncio();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImagemAnuncio Build()
        {
            return new ImagemAnuncio(Url);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ImagemAnuncio ComUrl(string url)
        {
            // ComUrl changes Url on the current instance before Build copies it, so
            // Criar().ComUrl(u) leaves two instances, the caller's and the returned new one, both
            // holding u.
            Url = url;

            return Build();
        }
    }
}
