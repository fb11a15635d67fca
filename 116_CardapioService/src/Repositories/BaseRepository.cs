using System;
using System.IO;
using CardapioService.Helper;

namespace CardapioService.Repositories
{
    /// <summary>
    /// Addresses shared by the repositories that read the menu server, and the saving of the images
    /// it sends.
    /// </summary>
    public abstract class BaseRepository
    {
        /// <summary>
        /// Folder of the downloaded images under the application's folder; the same path, from the
        /// site's root, serves them.
        /// </summary>
        protected static readonly string diretorioImagens = "Content/img/";

        /// <summary>
        /// Path of the menu server's API, after its address.
        /// </summary>
        protected static readonly string apiEndereco = "/api/v1/";

        /// <summary>
        /// Local copy of the last issuer read from the server, beside Configuracao.json.
        /// </summary>
        protected readonly string arquivoEmitente = Path.Combine(Directory.GetCurrentDirectory(), "Emitente.json");

        /// <summary>
        /// Saves a gzip-compressed image sent in base64 as "tipo_id.png" in diretorio and returns its
        /// path from the site's root; a blank image gives an empty path.
        /// </summary>
        protected string Imagem(string base64, string tipo, string id, string diretorio)
        {
            if (string.IsNullOrWhiteSpace(base64))
            {
                return string.Empty;
            }

            var arquivo = $"{diretorio}{tipo}_{id}.png";
            var caminho = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, arquivo);

            Directory.CreateDirectory(Path.GetDirectoryName(caminho));
            File.WriteAllBytes(caminho, Convert.FromBase64String(base64).Decompress());

            return $"/{arquivo}";
        }
    }
}
