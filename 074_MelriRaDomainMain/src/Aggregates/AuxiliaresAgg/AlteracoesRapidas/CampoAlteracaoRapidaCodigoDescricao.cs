namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas
{
    /// <summary>
    /// Campo de alteração rápida com código e descrição
    /// </summary>
    public class CampoAlteracaoRapidaCodigoDescricao : CampoAlteracaoRapida
    {
        /// <summary>
        /// Código
        /// </summary>
        public virtual int Codigo { get; protected set; }

        /// <summary>
        /// Descrição
        /// </summary>
        public virtual string Descricao { get; protected set; }
    }
}
