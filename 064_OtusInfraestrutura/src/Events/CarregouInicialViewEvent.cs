namespace Otus.Infraestrutura.Events
{
    /// <summary>
    /// Evento que informa que a Inicial do sistema já foi carregada.
    /// </summary>
    public class CarregouInicialViewEvent
    {
    }
}
