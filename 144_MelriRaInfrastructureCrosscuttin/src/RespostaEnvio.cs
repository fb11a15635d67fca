namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    /// <summary>
    /// Resposta do Envio.
    /// </summary>
    /// <typeparam name="T">Tipo do objeto a ser enviado.</typeparam>
    public class RespostaEnvio<T>
        where T : EnvioFisco<T>
    {
        /// <summary>
        /// Nome do Arquivo.
        /// </summary>
        public const string Arquivo = "Recibo_";

        /// <summary>
        /// Resposta da Requisição.
        /// </summary>
        public Resposta Resposta { get; set; }

        /// <summary>
        /// Envio Fisco.
        /// </summary>
        public T EnvioFisco { get; set; }

        /// <summary>
        /// Nome do Arquivo.
        /// </summary>
        public string NomeArquivo
        {
            // Reads EnvioFisco, so it must be set before the name is asked for. Example: with an
            // Arquivo of "X.txt" the name is "Recibo_X.txt".
            get { return RespostaEnvio<T>.Arquivo + this.EnvioFisco.Arquivo; }
        }
    }
}
