/*
 * Stores a message as an ordered list of "key = value" text lines, where the key comes from
 * PortalDrogariaUtil.NomeCampo for a field identifier and sequence. A write removes the first
 * matching line and appends the new one at the end. AdicionarLinhas appends without any matching.
 */
using System.Collections.Generic;
using System.Linq;
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class PortalDrogariaArquivo
    {
        public IList<string> Conteudo { get; private set; }

        public PortalDrogariaArquivo()
        {
            Conteudo = new List<string>();
        }

        public PortalDrogariaArquivo(IEnumerable<string> conteudo)
        {
            Conteudo = new List<string>(conteudo);
        }

        /// <summary>
        /// Returns the index of the first line that starts with the key followed by " = ", or -1
        /// when none matches. The loop condition stops at the first hit.
        /// </summary>
        private int AcharLinha(int identificacao, int sequencia = 0)
        {
            var chave = PortalDrogariaUtil.NomeCampo(identificacao, sequencia);
            var linha = -1;
            for (var i = 0; linha < 0 && i < Conteudo.Count; i++)
            {
                if (Conteudo[i].Substring(0, chave.Length + 3) == chave + " = ")
                {
                    linha = i;
                }
            }
            return linha;
        }

        public void GravarInformacao(int identificacao, int sequencia, string informacao)
        {
            var linha = AcharLinha(identificacao, sequencia);
            if (linha >= 0)
            {
                Conteudo.RemoveAt(linha);
            }
            // A null or whitespace value leaves the field removed, which is how callers clear a
            // field.
            if (string.IsNullOrWhiteSpace(informacao))
            {
                return;
            }
            Conteudo.Add(PortalDrogariaUtil.NomeCampo(identificacao, sequencia) + " = " + informacao);
        }

        public void GravarInformacao(int identificacao, int sequencia, PortalDrogariaInformacao informacao)
        {
            GravarInformacao(identificacao, sequencia, informacao.AsString);
        }

        public void Limpar()
        {
            // Replaces the list instead of clearing it, so a list obtained earlier from Conteudo
            // keeps its lines.
            Conteudo = new List<string>();
        }

        public void AdicionarLinhas(IList<string> linhas)
        {
            foreach (var linha in linhas)
            {
                Conteudo.Add(linha);
            }
        }

        public PortalDrogariaLinha Linha(string informacao)
        {
            // Finds a line equal to the given text and parses it. When none is equal,
            // FirstOrDefault yields null and the result has Identificacao 0.
            return new PortalDrogariaLinha(Conteudo.FirstOrDefault(x => x == informacao));
        }
    }
}
