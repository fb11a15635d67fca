/*
 * Shrinks the stored image of every quick-menu entry in the collection. Each image is
 * decompressed, passed to RedimensionarImagem.ResizeImage with 200 and 70, compressed again and
 * written back with Update, one document at a time.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class MenuRapidoRepositoryWrite : RepositoryWrite<MenuRapido>, IMenuRapidoRepositoryWrite
    {
        public void RedimensionarImagensMenuRapido()
        {
            foreach (var item in GetCollection<MenuRapido>().AsQueryable().ToEnumerable())
            {
                // Null images and those of 10 bytes or fewer are skipped rather than decompressed,
                // so the loop goes on to the next entry.
                if (HelperObject.IsNull(item.Imagem) || item.Imagem.Length <= 10)
                    continue;

                using (var memImg = new MemoryStream(HelperImage.Decompress(item.Imagem)))
                {
                    item.SetarImagem(HelperImage.Compress((BitmapSource)RedimensionarImagem.ResizeImage(memImg, 200, 70)));
                    Update(item);
                }
            }
        }
    }
}
