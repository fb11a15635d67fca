namespace MelriRa.Infrastructure.Crosscutting.Event
{
    /// <summary>
    /// Asks the shell to act on its window: Acao is "minimizar", "fechar" or "restaurar".
    /// </summary>
    public class MenuEvent
    {
        public string Acao { get; set; }
    }
}
