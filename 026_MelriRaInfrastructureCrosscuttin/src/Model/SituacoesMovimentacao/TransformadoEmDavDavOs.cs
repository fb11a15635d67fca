namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A quote imported into an auxiliary sales document (DAV or DAV-OS).
    /// </summary>
    public class TransformadoEmDavDavOs : SituacaoMovimentacao
    {
        public TransformadoEmDavDavOs() : base(25, "Transformado em DAV", "#6A5ACD", "Transformar em DAV")
        {
        }
    }
}
