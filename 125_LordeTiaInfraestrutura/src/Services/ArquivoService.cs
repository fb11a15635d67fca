/*
 * Wraps file system work for copying, creating and deleting directories and files, joining paths
 * by string concatenation with a backslash separator. The two-argument CopiarDiretorio creates the
 * target and hands off to the recursive three-argument overload with overwrite on. That overload
 * clears the read-only flag on each source file before copying it, then descends into each
 * subdirectory. The removal helpers return quietly when the target is absent. RemoverArquivo and
 * RemoverAtributoSomenteLeitura write exceptions to the console, and LimparPasta ignores failures
 * on individual files.
 */
using System;
using System.IO;
using System.Linq;
using LordeTia.Infraestrutura.Interfaces;

namespace LordeTia.Infraestrutura.Services
{
    public class ArquivoService : IArquivoService
    {
        /// <summary>
        /// Ensures the destination exists, then copies recursively with overwrite enabled, so
        /// same-named files in the target are replaced.
        /// </summary>
        public void CopiarDiretorio(string diretorioOrigem, string diretorioDestino)
        {
            CriarDiretorio(diretorioDestino);

            CopiarDiretorio(diretorioOrigem, diretorioDestino, true);
        }

        public void CriarDiretorio(string diretorio)
        {
            if (!Directory.Exists(diretorio))
                Directory.CreateDirectory(diretorio);
        }

        public void CopiarArquivo(string arquivo, string diretorioDestino)
        {
            var file = new FileInfo(arquivo);

            // Appends a backslash when missing so the concatenation below lands inside the folder,
            // e.g. "C:\dest" plus "a.txt" becomes "C:\dest\a.txt".
            diretorioDestino = diretorioDestino.EndsWith("\\") ? diretorioDestino : $"{diretorioDestino}\\";

            CriarDiretorio(diretorioDestino);

            file.CopyTo(diretorioDestino + file.Name, true);
        }

        public void CopiarDiretorio(string diretorioOrigem, string diretorioDestino, bool overwrite)
        {
            // Both paths are made to end in a backslash because child names are joined below by
            // plain concatenation.
            diretorioOrigem = diretorioOrigem.EndsWith("\\")
                ? diretorioOrigem
                : $"{diretorioOrigem}\\";

            diretorioDestino = diretorioDestino.EndsWith("\\")
                ? diretorioDestino
                : $"{diretorioDestino}\\";

            // A missing source is not an error and the destination is not created.
            if (!Directory.Exists(diretorioOrigem))
                return;

            if (!Directory.Exists(diretorioDestino))
                Directory.CreateDirectory(diretorioDestino);

            var arquivos = Directory.GetFiles(diretorioOrigem).Select(fls => new FileInfo(fls));

            foreach (var file in arquivos)
            {
                // The read-only flag is cleared on the source file itself, not only on the copy,
                // and it stays cleared afterwards.
                var att = File.GetAttributes(file.FullName);

                att = RemoveAtributo(att, FileAttributes.ReadOnly);
                File.SetAttributes(file.FullName, att);

                file.CopyTo(diretorioDestino + file.Name, overwrite);
            }

            var subDirs = Directory.GetDirectories(diretorioOrigem);

            foreach (var diretorio in subDirs)
            {
                var destino = new DirectoryInfo(diretorio);

                // Each subdirectory is copied into a same-named folder under the destination with
                // the same overwrite setting, and the recursive call creates that folder.
                CopiarDiretorio(diretorio, diretorioDestino + destino.Name, overwrite);
            }
        }

        public void RemoverAtributoSomenteLeitura(string arquivoFull)
        {
            try
            {
                if (!File.Exists(arquivoFull))
                    return;

                var att = File.GetAttributes(arquivoFull);

                att = RemoveAtributo(att, FileAttributes.ReadOnly);
                File.SetAttributes(arquivoFull, att);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// AND with the complement keeps every other flag, e.g. ReadOnly|Archive with ReadOnly
        /// removed gives Archive; removing an absent flag leaves the value unchanged.
        /// </summary>
        public FileAttributes RemoveAtributo(FileAttributes attributes, FileAttributes attributesToRemove) => attributes & ~attributesToRemove;

        public void LimparDiretorio(string diretorio)
        {
            if (!Directory.Exists(diretorio))
                return;

            var directory = new DirectoryInfo(diretorio);

            // Deletes the files inside the immediate subdirectories first; the recursive Delete
            // below then removes the directory and everything left in it.
            foreach (var file in directory.GetDirectories().SelectMany(d => d.GetFiles("*")))
                file.Delete();

            directory.Delete(true);
        }

        public void LimparPasta(string diretorio, string filtro)
        {
            if (!Directory.Exists(diretorio))
                return;

            var di = new DirectoryInfo(diretorio);

            // filtro is a search pattern such as "*.log". Only matching top-level files are
            // deleted, and a failure on one file does not stop the rest.
            foreach (FileInfo file in di.GetFiles(filtro))
            {
                try
                {
                    File.Delete(file.FullName);
                }
                catch (Exception)
                {

                }

            }
        }

        public void RemoverArquivo(string arquivo)
        {
            try
            {
                if (!File.Exists(arquivo))
                    return;
                File.Delete(arquivo);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
    }
}
