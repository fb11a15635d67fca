/*
 * Serializable tile image record holding the file name taken from an image address and a local
 * folder path, from which an XML file name and its full path are derived.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace Otus.Infraestrutura.Models.Tiles
{
    /// <summary>
    /// Only the two DataMember properties are serialized, and NomeArquivo and IsImagemInterna are
    /// recomputed from them.
    /// </summary>
    [DataContract]
    public class TileImagem
    {
        public TileImagem()
        {
        }

        public TileImagem(string urlImagem, string caminhoImagemPasta)
        {
            NomeImagemApi = ObterNomeImagemApi(urlImagem);
            CaminhoImagemPasta = caminhoImagemPasta;
        }

        private string ObterNomeImagemApi(string urlImagem)
        {
            // new Uri throws on a relative or malformed address. The last path segment, such as
            // "banner.png", becomes the name.
            var uri = new Uri(urlImagem);
            return uri.Segments.LastOrDefault();
        }

        [DataMember] public string NomeImagemApi { get; set; }

        [DataMember] public string CaminhoImagemPasta { get; set; }

        public string NomeArquivo
        {
            // Takes everything before the first dot and adds ".xml", so "banner.png" gives
            // "banner.xml" and "a.b.png" gives "a.xml".
            get { return NomeImagemApi.Split('.')[0] + ".xml"; }
        }

        public bool IsImagemInterna
        {
            get { return CaminhoImagemPasta.ToLower().Contains("interna"); }
        }

        public static TileImagem Criar(string urlImagem)
        {
            return new TileImagem(urlImagem, string.Empty);
        }

        public static TileImagem Criar(string urlImagem, string caminhoImagem)
        {
            return new TileImagem(urlImagem, caminhoImagem);
        }

        public string ObterNomeArquivoCompleto(string caminhoArquivosTilesImagens)
        {
            return Path.Combine(caminhoArquivosTilesImagens, NomeArquivo);
        }
    }
}
