namespace Otus.Infraestrutura.Events
{
    /// <summary>
    /// Evento que informa que a configuração do servidor foi carregada.
    /// </summary>
    public class CarregouConfiguracaoServidorEvent
    {
    }
}
