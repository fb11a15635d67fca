/*
 * Holds a text file in memory as a list of "name = value" lines and reads it from disk, writes it
 * back, and looks up, replaces or removes entries by key. Lookups match a line's prefix against
 * the key followed by " = ". Numeric keys are built with TefUtil.NomeCampo from an identification
 * and a sequence. A write removes the first matching line and then appends the new one at the end,
 * so an updated entry moves to the end of the list. Conteudo is the state shared by every method:
 * LerArquivo and Limpar replace it wholesale, and GravarArquivo overwrites the target file with
 * it.
 */
using MelriRa.Infrastructure.Crosscutting.Tef.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    public class TefArquivo
    {
        public IList<String> Conteudo { get; private set; }

        public TefArquivo()
        {
            this.Conteudo = new List<String>();
        }

        public TefArquivo(IEnumerable<String> conteudo)
        {
            this.Conteudo = new List<String>(conteudo);
        }

        /// <summary>
        /// Returns the index of the first line whose prefix equals the field name plus " = ", or -1
        /// if none matches. The loop condition stops the scan at the first hit.
        /// </summary>
        private Int32 AcharLinha(Int32 identificacao, Int32 sequencia = 0)
        {
            var vCampo = TefUtil.NomeCampo(identificacao, sequencia);
            Int32 vId = -1;
            for (int i = 0; vId < 0 && i < Conteudo.Count; i++)
            {
                if (Conteudo[i].Substring(0, vCampo.Length + 3) == vCampo + " = ") { vId = i; }
            }
            return vId;
        }

        public void GravarArquivo(String nomeArquivo)
        {
            // FileMode.Create truncates any existing file, and WriteThrough together with the two
            // flushes pushes the lines to disk before the streams are disposed.
            using (var vStream = new FileStream(nomeArquivo, FileMode.Create, FileAccess.Write, FileShare.None, 4096, FileOptions.WriteThrough))
            using (var vStreamWriter = new StreamWriter(vStream))
            {
                foreach (var vLinha in Conteudo)
                {
                    vStreamWriter.WriteLine(vLinha);
                }
                vStreamWriter.Flush();
                vStreamWriter.BaseStream.Flush();
            }
        }

        /// <summary>
        /// Same as the numeric overload, except that the key is used exactly as given rather than
        /// built by NomeCampo. A null, empty or whitespace value leaves the key removed and adds
        /// nothing.
        /// </summary>
        public void GravarInformacao(String chave, String informacao)
        {
            var vId = -1;
            var vIndex = 0;
            while ((vId < 0) && (vIndex < Conteudo.Count))
            {
                if (Conteudo[vIndex].Substring(0, chave.Length + 3) == (chave + " = "))
                {
                    vId = vIndex;
                }
                else
                {
                    vIndex++;
                }
            }
            if (vId >= 0)
            {
                // vIndex equals vId here, because the loop stops advancing once it finds a match.
                Conteudo.RemoveAt(vIndex);
            }
            if (!String.IsNullOrWhiteSpace(informacao))
            {
                Conteudo.Add(chave + " = " + informacao);
            }
        }

        public void GravarInformacao(String chave, TefInformacao informacao)
        {
            GravarInformacao(chave, informacao.AsString);
        }

        /// <summary>
        /// Deletes any existing line for the field and appends the new value at the end. A blank
        /// value turns the call into a pure delete.
        /// </summary>
        public void GravarInformacao(Int32 identificacao, Int32 sequencia, String informacao)
        {
            var vId = AcharLinha(identificacao, sequencia);
            if (vId >= 0) { Conteudo.RemoveAt(vId); }
            if (String.IsNullOrWhiteSpace(informacao)) { return; }
            Conteudo.Add(TefUtil.NomeCampo(identificacao, sequencia) + " = " + informacao);
        }

        public void GravarInformacao(Int32 identificacao, Int32 sequencia, TefInformacao informacao)
        {
            GravarInformacao(identificacao, sequencia, informacao.AsString);
        }

        /// <summary>
        /// The existence check comes before Conteudo is replaced, so a missing file throws
        /// TefArquivoNaoEncontradoException and keeps the previous content.
        /// </summary>
        public void LerArquivo(String nomeArquivo)
        {
            if (!System.IO.File.Exists(nomeArquivo))
            {
                throw new TefArquivoNaoEncontradoException(nomeArquivo);
            }

            this.Conteudo = new List<String>();
            foreach (String vLinha in Ler(nomeArquivo))
            {
                this.Conteudo.Add(vLinha);
            }
        }

        /// <summary>
        /// Lazy iterator that reads the file as code page 1252. FileShare.ReadWrite lets the file
        /// be read while another process still has it open for writing, and the stream stays open
        /// until enumeration finishes.
        /// </summary>
        private static IEnumerable<String> Ler(String nomeArquivo)
        {
            using (var fs = new FileStream(nomeArquivo, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 4096, FileOptions.SequentialScan))
            using (var sr = new StreamReader(fs, System.Text.Encoding.GetEncoding(1252)))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    yield return line;
                }
            }
        }

        public TefInformacao LerInformacao(Int32 identificacao, Int32 sequencia)
        {
            return LerLinha(identificacao, sequencia).Informacao;
        }

        /// <summary>
        /// When the field is absent, it builds a line with the key and an empty value instead of
        /// returning null, so LerInformacao always has a TefLinha to read.
        /// </summary>
        public TefLinha LerLinha(Int32 identificacao, Int32 sequencia = 0)
        {
            var vId = AcharLinha(identificacao, sequencia);
            return new TefLinha(vId > -1 ? Conteudo[vId] : (TefUtil.NomeCampo(identificacao, sequencia) + " =  "));
        }

        public void Limpar()
        {
            Conteudo = new List<String>();
        }

        public TefLinha Linha(Int32 index)
        {
            return new TefLinha(Conteudo[index]);
        }

        public TefLinha Linha(String informacao)
        {
            // Matches only a line exactly equal to informacao. When none is found, FirstOrDefault
            // passes null to TefLinha.
            return new TefLinha(Conteudo.FirstOrDefault(x => x == informacao));
        }
    }
}
