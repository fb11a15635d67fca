/*
 * Holds one image address for a listing, defaulting to an empty string.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.MercadosLivres
{
    public class ImagemAnuncioDto
    {
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        private string _url = string.Empty;
    }
}
