namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas
{
    /// <summary>
    /// Campo de alteração rápida para valores decimais
    /// </summary>
    public class CampoAlteracaoRapidaDecimal : CampoAlteracaoRapida
    {
        /// <summary>
        /// Valor
        /// </summary>
        public virtual decimal Valor { get; protected set; }
    }
}
