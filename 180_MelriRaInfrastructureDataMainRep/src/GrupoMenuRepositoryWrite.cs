/*
 * Rewrites every stored menu group image as a resized copy. Each document is read, its compressed
 * image is decompressed, resized and recompressed, and the group is saved back one update at a
 * time.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.GruposMenu;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;
using System.IO;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class GrupoMenuRepositoryWrite : RepositoryWrite<GrupoMenu>, IGrupoMenuRepositoryWrite
    {
        public void RedimensionarImagensGrupoMenu()
        {
            foreach (var grupoMenu in GetCollection<GrupoMenu>().AsQueryable().ToEnumerable())
            {
                // Groups with no image, or with an image of 10 bytes or fewer, are left untouched.
                if (!HelperObject.IsNull(grupoMenu.Imagem) && grupoMenu.Imagem.Length > 10)
                {
                    var imagemDescompactada = HelperImage.Decompress(grupoMenu.Imagem);

                    using (var imgemStream = new MemoryStream(imagemDescompactada))
                    {
                        // Resizing reads from the stream built on the decompressed bytes, with 200
                        // and 70 as the target size.
                        var imagemRedimensionada = RedimensionarImagem.ResizeImage(imgemStream, 200, 70);

                        grupoMenu.SetarImagem(HelperImage.Compress(imagemRedimensionada));
                        base.Update(grupoMenu);
                    }
                }
            }
        }
    }
}
