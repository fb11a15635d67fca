namespace Otus.Infraestrutura.Events
{
    /// <summary>
    /// Evento que informa que parcelas foram quitadas pelo gerenciador padrão.
    /// </summary>
    public class QuitouParcelasGerenciadorPadrao
    {
    }
}
