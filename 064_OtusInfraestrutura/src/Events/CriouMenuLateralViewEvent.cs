namespace Otus.Infraestrutura.Events
{
    /// <summary>
    /// Evento informado que MenuLateralView foi criado com sucesso.
    /// </summary>
    public class CriouMenuLateralViewEvent
    {
    }
}
