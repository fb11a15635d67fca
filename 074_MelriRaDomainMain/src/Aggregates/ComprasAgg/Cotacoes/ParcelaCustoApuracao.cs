namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
    /// <summary>
    /// Parcela de custo da apuração, com descrição e valor.
    /// </summary>
    public class ParcelaCustoApuracao
    {
        /// <summary>
        /// No checks are made: the description may be null or empty and the value may be zero or
        /// negative.
        /// </summary>
        public ParcelaCustoApuracao(string descricao, decimal valor)
        {
            Descricao = descricao;
            Valor = valor;
        }

        /// <summary>
        /// Runs no validation; Descricao stays null and Valor stays 0.
        /// </summary>
        public ParcelaCustoApuracao()
        {
        }

        public virtual string Descricao { get; protected set; }

        public virtual decimal Valor { get; protected set; }
    }
}
