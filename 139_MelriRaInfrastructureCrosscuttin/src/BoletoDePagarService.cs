/*
 * Decodes a base64 boleto file returned by an API and writes it to a uniquely named file in the
 * system temp folder, returning the full path. Before writing, it deletes temp files with the same
 * base name and extension that are older than one day, ignoring any error raised during that
 * cleanup.
 */
using System;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;


namespace MelriRa.Infrastructure.Crosscutting.Boleto
{
    public static class BoletoDePagarService
    {
        public static string GerarArquivoLocal(ArquivoBoletoDto arquivo)
        {
            // A null arquivo and an empty or whitespace Base64 both raise this exception.
            if (string.IsNullOrWhiteSpace(arquivo?.Base64))
            {
                throw new Exception("Arquivo de boleto não foi retornado.");
            }

            var bytes = Convert.FromBase64String(arquivo.Base64);
            // With no name, "Boleto.pdf" gives base "Boleto" and extension ".pdf", so the file
            // becomes "Boleto_<guid>.pdf" and cleanup matches "Boleto_*.pdf".
            var nomeArquivo = string.IsNullOrWhiteSpace(arquivo.NomeArquivo) ? "Boleto.pdf" : arquivo.NomeArquivo;
            var nomeBase = Path.GetFileNameWithoutExtension(nomeArquivo);
            var extensao = Path.GetExtension(nomeArquivo);

            ExcluirArquivosExpirados(nomeBase, extensao);

            var caminho = Path.Combine(
                Path.GetTempPath(),
                $"{nomeBase}_{Guid.NewGuid()}{extensao}");

            System.IO.File.WriteAllBytes(caminho, bytes);

            return caminho;
        }

        private static void ExcluirArquivosExpirados(string prefixo, string extensao)
        {
            try
            {
                // The cutoff is local time minus one day, compared with each file's last write
                // time.
                var limite = DateTime.Now.AddDays(-1);
                var arquivos = Directory.GetFiles(Path.GetTempPath(), $"{prefixo}_*{extensao}")
                    .Where(x => System.IO.File.GetLastWriteTime(x) < limite);

                foreach (var arquivo in arquivos)
                {
                    // A file that cannot be deleted, for example one still open, is skipped and
                    // the rest are still tried.
                    try { System.IO.File.Delete(arquivo); } catch { }
                }
            }
            catch
            {
            }
        }
    }
}
