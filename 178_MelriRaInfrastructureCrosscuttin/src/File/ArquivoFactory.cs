namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File {
    using Crosscutting.File;

    /// <summary>
    /// Classe genérica de fábrica de arquivo padrão.
    /// </summary>
    /// <typeparam name="T">Tipo do arquivo criado pelo consumidor.</typeparam>
    public class ArquivoFactory<T> : IArquivoFactory<T> where T : new() {
        /// <summary>
        /// One instance is created per factory and every read of Arquivo returns that same object.
        /// </summary>
        private readonly T _t = new T();

        /// <inheritdoc />
        public T Arquivo => _t;
    }
}
