/*
 * Abstract base for turning an array of strings into a result of type T, with an optional
 * read-only string-to-int dictionary kept for subclasses.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS
{
    public abstract class Arquivo<T>
    {
        #region Atributos

        protected readonly IReadOnlyDictionary<string, int> Dicionario;

        #endregion

        #region Construtores

        protected Arquivo(IReadOnlyDictionary<string, int> dicionario)
        {
            Dicionario = dicionario;
        }

        /// <summary>
        /// The parameterless constructor leaves Dicionario null.
        /// </summary>
        public Arquivo()
        {
        }

        #endregion

        #region Metodos

        public abstract T Processar(string[] conteudo);

        #endregion
    }
}
