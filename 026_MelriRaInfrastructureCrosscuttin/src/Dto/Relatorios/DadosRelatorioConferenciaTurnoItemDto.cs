namespace MelriRa.Infrastructure.Crosscutting.Dto.Relatorios
{
    /// <summary>
    /// A line of a shift's closing check: what it counts, the amount the system calculated, the
    /// amount the operator informed and a note.
    /// </summary>
    public class DadosRelatorioConferenciaTurnoItemDto : BaseDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual decimal ValorCalculado { get; set; }
        public virtual decimal ValorInformado { get; set; }
        public virtual string Observacao { get; set; } = string.Empty;

        /// <summary>
        /// What the operator informed over what the system calculated (negative when short).
        /// </summary>
        public virtual decimal Diferenca => ValorInformado - ValorCalculado;
    }
}
