namespace Otus.Infraestrutura.Events
{
    /// <summary>
    /// Evento que informa que o MongoDb dos PDV's foi configurado.
    /// </summary>
    public class MongoDbConfiguradoEvent
    {
    }
}
