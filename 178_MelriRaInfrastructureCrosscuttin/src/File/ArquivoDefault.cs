/*
 * Builds a text file by walking an object's public properties through reflection. Each IRegistro
 * it finds, whether held directly or inside an enumerable property, adds its Layout() line and is
 * then walked in turn. Salvar runs the steps in order: make sure the directory exists, create the
 * pending-line list, delete any old file, walk this instance, then flush what remains. Pending
 * lines wait in ArquivoTexto and are appended in batches, with Linhas counted against Buffer.
 */
namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using Crosscutting.File;

    /// <inheritdoc />
    public abstract class ArquivoDefault : IArquivoDefault {
        private string _nome;
        protected IList<string> ArquivoTexto;
        protected int Linhas;

        /// <inheritdoc />
        protected ArquivoDefault() {
            // By default the file goes in the application's base directory.
            CaminhoDoArquivo = AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <inheritdoc />
        public IList<string> ConteudoDoArquivo { get; set; }

        /// <inheritdoc />
        public virtual int Buffer { get; }

        /// <inheritdoc />
        public string CaminhoDoArquivo { get; set; }

        /// <inheritdoc />
        public virtual string Nome {
            get => _nome;
            // A name with no extension gets ".txt" added, so "saida" becomes "saida.txt" and
            // "saida.csv" is kept as it is.
            set => _nome = string.IsNullOrWhiteSpace(Path.GetExtension(value)) ? $"{value}.txt" : value;
        }

        public virtual void Salvar() {
            CriarDiretorio();

            // Arquivar and EscreverNoArquivo both use this list, so Salvar must create it before
            // the walk starts.
            ArquivoTexto = new List<string>();

            // Every write opens the file in Append mode, so an old file has to be removed here or
            // its lines would stay in front of the new ones.
            Excluir();

            VarrerObjeto(this);

            EscreverNoArquivo();
        }

        private void CriarDiretorio() {
            if (!Directory.Exists(CaminhoDoArquivo))
                Directory.CreateDirectory(CaminhoDoArquivo);
        }

        /// <inheritdoc />
        public virtual void Excluir() {
            if (File.Exists(Path.Combine(CaminhoDoArquivo, Nome)))
                File.Delete(Path.Combine(CaminhoDoArquivo, Nome));
        }

        public virtual void VarrerObjeto(object value) {
            try {
                // The walk also reads this class's own properties, such as ConteudoDoArquivo, but
                // it archives only values that are IRegistro.
                foreach (var propriedade in value.GetType().GetProperties()) {
                    var valorPropriedades = propriedade.GetValue(value, null);
                    if (valorPropriedades is IRegistro item) {
                        Arquivar(item);

                        VarrerObjeto(item);
                    }

                    // A string also counts as IEnumerable, but its characters are never IRegistro,
                    // so each one is skipped.
                    if (!(valorPropriedades is IEnumerable subList)) continue;

                    var enumerator = subList.GetEnumerator();
                    try {
                        while (enumerator.MoveNext()) {
                            var sub = enumerator.Current as IRegistro;

                            if (sub == null)
                                continue;
                            Arquivar(sub);

                            VarrerObjeto(sub);
                        }
                    }
                    finally {
                        (enumerator as IDisposable)?.Dispose();
                    }
                }
            }
            catch (Exception) {
                // ignored
            }
        }

        public virtual void Arquivar(IRegistro registro) {
            ArquivoTexto.Add(registro.Layout());

            // Buffer has no value in the base class, so it is 0 and every line is flushed as soon
            // as it is added.
            if (Buffer <= 0) {
                EscreverNoArquivo();
                return;
            }

            // With Buffer 2, the first two lines raise Linhas to 1 and then 2, and the third line
            // flushes all three at once. A flush happens every Buffer+1 lines.
            if (Linhas >= Buffer) {
                EscreverNoArquivo();
                return;
            }

            Linhas++;
        }

        /// <inheritdoc />
        public virtual void EscreverNoArquivo() {
            if (ArquivoTexto.Count == 0)
                return;

            using (var writer = new StreamWriter(
                File.Open(Path.Combine(CaminhoDoArquivo, Nome), FileMode.Append), Encoding.GetEncoding("iso-8859-1")
            )) {
                foreach (var item in ArquivoTexto)
                    writer.WriteLine(item);
            }

            ArquivoTexto.Clear();
            // Resetting Linhas here starts the next batch count from zero.
            Linhas = 0;
        }
    }
}
