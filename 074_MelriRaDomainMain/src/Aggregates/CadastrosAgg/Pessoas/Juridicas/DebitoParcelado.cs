namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    /// <summary>
    /// Representa um débito parcelado para um cliente pessoa jurídica.
    /// </summary>
    public class DebitoParcelado : Taxa
    {
        /// <summary>
        /// Retorna o número de parcelas possíveis para pagamento em dívida parcelada.
        /// </summary>
        public virtual int NumeroParcelas { get; protected set; }

        /// <summary>
        /// Retorna informando se a Pessoa Jurídica realiza o recebimento parcelado ou não.
        /// </summary>
        public virtual bool RecebimentoParcelado { get; protected set; } = true;

        /// <summary>
        /// Retorna a descrição detalhada da taxa.
        /// </summary>
        public override string Descricao
        {
            get
            {
                // The text is rebuilt on every read, so a changed NumeroParcelas shows up at once.
                var descricao = "Débito parcelado";

                // Zero or a negative count adds nothing, so the text stays "Débito parcelado";
                // with NumeroParcelas = 3 it becomes "Débito parcelado em 3x".
                if (NumeroParcelas > 0)
                    descricao += string.Format(" em {0}x", NumeroParcelas);

                return descricao;
            }
        }
    }
}
