/*
 * Reads and rewrites IBPT tax tables kept as text entries inside IBPT.zip in an "IBPT" folder
 * under the application base directory. Read loads every entry into a dictionary keyed by the two
 * characters that follow "TabelaIBPTax" in the entry name, one array element per line.
 * UpdateRecord copies each entry line by line into IBPTNew.zip, replacing or appending one record
 * for a state, and then moves the new archive over the original.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.File;
using Ionic.Zip;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public class IBPTZipFile : IIBPTFile
    {
        private static string IBPTPatch => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IBPT");

        public string Arquivo => Path.Combine(IBPTPatch, "IBPT.zip");

        public IReadOnlyDictionary<string, string[]> Read()
        {
            ChechkExistFile();

            var result = new Dictionary<string, string[]>();
            // Encoding.Default is used here and in every reader and writer below, so names and
            // contents are read and written with the same code page.
            var zipFile = ZipFile.Read(Arquivo, new ReadOptions { Encoding = Encoding.Default });

            using (zipFile)
            {
                // Entries are processed in parallel, but Extract on the shared ZipFile is
                // serialized by the lock; only decoding and splitting run concurrently.
                System.Threading.Tasks.Parallel.For(0, zipFile.Count, z =>
                {
                    var stream = new MemoryStream();
                    lock (_lockObject)
                    {
                        zipFile[z].Extract(stream);
                    }

                    stream.Seek(0, SeekOrigin.Begin);

                    using (var reader = new StreamReader(stream, Encoding.Default))
                    {
                        // Splitting on both "\r\n" and "\n" accepts either line ending; a trailing
                        // newline yields an empty last element.
                        var lines = reader.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

                        // For an entry named "TabelaIBPTaxSP…", the key is "SP". A second entry
                        // with the same key makes Add throw.
                        string fileName = zipFile[z].FileName.Substring(zipFile[z].FileName.IndexOf("TabelaIBPTax", StringComparison.Ordinal) + "TabelaIBPTax".Length, 2);

                        lock (_lockObject)
                        {
                            result.Add(fileName, lines);
                        }
                    }

                    stream.Dispose();
                });
            }

            zipFile.Dispose();

            return result;
        }
        /// <summary>
        /// Guards the shared archive and the result dictionary inside Read's parallel loop.
        /// </summary>
        private readonly object _lockObject = new object();

        private void ChechkExistFile()
        {
            if (!System.IO.File.Exists(Arquivo))
                throw new Exception("Arquivo IBPT.zip não localizado.");
        }
        #region Methods
        public void UpdateRecord(string siglaUf, string codigo, bool nbs, string data)
        {
            ChechkExistFile();
            // Removes a leftover IBPTNew.zip so the new archive starts empty.
            DeleteTemporaryFile();

            string tabela;

            if (nbs)
                tabela = "1";
            else
                tabela = "0";

            ZipFile zipFile = new ZipFile(Arquivo);
            var newFile = new ZipFile(Path.Combine(IBPTPatch, "IBPTNew.zip"));
            using (zipFile)
            {
                foreach (var zipEntry in zipFile)
                {
                    string fileName = zipEntry.FileName;
                    // Takes as many characters after "TabelaIBPTax" as siglaUf has, so it can be
                    // compared directly with siglaUf.
                    string fileEstado = zipEntry.FileName.Substring(zipEntry.FileName.IndexOf("TabelaIBPTax", StringComparison.Ordinal) + "TabelaIBPTax".Length, siglaUf.Length);

                    using (var stream = new MemoryStream())
                    {
                        using (var outStream = new StreamWriter(stream, Encoding.Default))
                        {
                            using (var memoryStream = new MemoryStream())
                            {
                                zipEntry.Extract(memoryStream);
                                memoryStream.Seek(0, SeekOrigin.Begin);
                                using (var reader = new StreamReader(memoryStream, System.Text.Encoding.Default))
                                {
                                    string linha;
                                    bool gravou = false;

                                    while (!reader.EndOfStream)
                                    {
                                        linha = reader.ReadLine();
                                        // Blank lines are dropped from the rewritten entry, not
                                        // copied.
                                        if (string.IsNullOrWhiteSpace(linha))
                                            continue;

                                        var dadosImportacaoArquivo = linha.Split(';');

                                        // Lines from other states' entries, or with a different
                                        // code in field 0, are copied unchanged.
                                        if (fileEstado != siglaUf || dadosImportacaoArquivo[0] != codigo)
                                        {
                                            outStream.WriteLine(linha);
                                            continue;
                                        }

                                        // Only the row whose field 2 matches the table type ("1"
                                        // for NBS, "0" otherwise) is replaced by data.
                                        if (dadosImportacaoArquivo[2] == tabela)
                                        {
                                            gravou = true;
                                            outStream.WriteLine(data);
                                            continue;
                                        }

                                        outStream.WriteLine(linha);
                                    }

                                    // If no row was replaced in this state's entry, data is
                                    // appended as a new line.
                                    if (!gravou && fileEstado == siglaUf)
                                        outStream.WriteLine(data);

                                    // Flushing pushes the writer's buffer into stream before it is
                                    // rewound and added to the archive.
                                    outStream.Flush();
                                }
                            }

                            stream.Seek(0, SeekOrigin.Begin);

                            using (ZipFile z = newFile)
                            {
                                // Save runs while stream is still open, because an entry added
                                // from a stream is read when the archive is saved.
                                z.AddEntry(fileName, stream);
                                z.Save();
                            }
                        }
                    }
                }

                // The original archive is closed before it is deleted and replaced by the new
                // file.
                zipFile.Dispose();
                System.IO.File.Delete(Arquivo);
                System.IO.File.Move(newFile.Name, Arquivo);
                newFile.Dispose();
            }
        }

        void DeleteTemporaryFile()
        {
            if (System.IO.File.Exists(Path.Combine(IBPTPatch, "IBPTNew.zip")))
                System.IO.File.Delete(Path.Combine(IBPTPatch, "IBPTNew.zip"));
        }
        #endregion
    }
}
