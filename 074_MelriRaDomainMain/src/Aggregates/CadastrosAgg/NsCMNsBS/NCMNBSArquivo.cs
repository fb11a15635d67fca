/*
 * Builds a list of NCM and NBS entries from the lines of a semicolon-separated file whose first
 * line is a header; the header yields the name-to-index dictionary every row parser uses, and each
 * row is routed by its tipo column.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS
{
    [DataContract]
    public class NCMNBSArquivo
    {
        #region Listas

        [DataMember]
        public virtual IList<NCMNBS> Lista { get; protected set; }

        #endregion

        #region Dicionarios

        protected readonly IReadOnlyDictionary<string, int> Dicionario;

        #endregion

        #region Construtores

        public NCMNBSArquivo(IEnumerable<string> conteudo)
        {
            Lista = new List<NCMNBS>();

            var lista = conteudo.ToListEmptyWhenNull();

            Dicionario = ObterDicionario(lista);

            foreach (var linha in lista)
            {
                var conteudoLinha = linha.Split(';');

                // Rows with a different field count are skipped; the header row passes this check,
                // but its tipo cell holds the title, so it matches neither branch.
                if (conteudoLinha.Length != Dicionario.Count) continue;

                if (conteudoLinha[Dicionario["tipo"]] == "0")
                    Lista.Add(new NCMArquivo(Dicionario).Processar(conteudoLinha));
                else if (conteudoLinha[Dicionario["tipo"]] == "1")
                    Lista.Add(new NBSArquivo(Dicionario).Processar(conteudoLinha));

            }

        }

        private static IReadOnlyDictionary<string, int> ObterDicionario(IEnumerable<string> conteudoArquivo)
        {
            // First throws when there are no lines, and a repeated header title makes ToDictionary
            // throw.
            return conteudoArquivo.First().Split(';').Select((titulo, index) => new { titulo, index }).ToDictionary(d => d.titulo, d => d.index);
        }

        #endregion

        #region Métodos

        public virtual void AdicionarNcmNbsCodigoZero(NCMNBS ncmnbs)
        {
            // Replaces Lista with a new list holding the old entries plus ncmnbs.
            Lista = new List<NCMNBS>(Lista) { ncmnbs };
        }

        #endregion
    }
}
