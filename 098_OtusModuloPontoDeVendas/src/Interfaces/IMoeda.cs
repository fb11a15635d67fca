namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    /// <summary>
    /// Interface responsavel por comportar a moeda de troco.
    /// </summary>
    public interface IMoeda
    {
        /// <summary>
        /// Refere-se a descrição da moeda que foi utilizado para dar o troco.
        /// </summary>
        string Descricao { get; }

        /// <summary>
        /// Refere-se a cotacao da moeda que foi utilizada para calcular o troco na divisa correta.
        /// </summary>
        decimal Cotacao { get; }

        /// <summary>
        /// Refere-se ao valor da moeda para adptacao de troco.
        /// </summary>
        decimal Valor { get; }

        /// <summary>
        /// Método responsavel por setar o troco na moeda parametrizada.
        /// </summary>
        /// <param name="troco">Troco.</param>
        void SetarValor(decimal troco);
    }
}
