/*
 * Saves a backup of a movement as JSON compressed into a zip under the executable's `Backup/Json`
 * folder. The folders are grouped by movement type and by the month and year of its emission date.
 */
using System;
using System.Diagnostics;
using System.IO;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using Ionic.Zip;
using Ionic.Zlib;
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class MovimentacaoJsonService
    {
        private static string DiretorioExe
        {
            get { return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName); }
        }
        private static string DiretorioArquivos
        {
            get { return Path.Combine(DiretorioExe, "Backup", "Json"); }
        }

        /// <summary>
        /// Builds the folder as `&lt;Tipo&gt;/MMyyyy` from the emission date and names the file
        /// `&lt;Tipo&gt;_&lt;Numero&gt;_yy-MM-dd_HH-mm`, using the current time. The JSON is
        /// written as a `.txt` file, zipped at maximum compression as a root entry into a `.zip` of
        /// the same name, and then the text file is deleted.
        /// </summary>
        public static void CriarJson(Movimentacao movimentacao)
        {
            try
            {
                string diretorio = Path.Combine(DiretorioArquivos, movimentacao.Tipo.ToString(),
                                                movimentacao.DataHoraEmissao.ToString("MMyyyy"));
                if (!Directory.Exists(diretorio))
                {
                    Directory.CreateDirectory(diretorio);
                }
                string dataHora = string.Format("{0}_{1}_{2:yy-MM-dd_HH-mm}.txt", movimentacao.Tipo, movimentacao.Numero,
                                                DateTime.Now);

                string arquivo = Path.Combine(diretorio, dataHora);
                string json = movimentacao.ToJson();
                File.WriteAllText(arquivo, json);
                using (ZipFile zip = new ZipFile())
                {
                    zip.CompressionLevel = CompressionLevel.BestCompression;
                    zip.AddFile(arquivo, "");
                    zip.Save(arquivo.Replace(".txt", ".zip"));
                }

                // If zipping throws, this line is skipped and the plain `.txt` file remains.
                File.Delete(arquivo);
            }
            catch (Exception)
            {
            }
        }
    }
}
