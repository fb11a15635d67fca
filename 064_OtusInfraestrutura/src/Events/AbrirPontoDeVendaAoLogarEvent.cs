namespace Otus.Infraestrutura.Events
{
    /// <summary>
    /// Evento que informa que o Ponto de venda deve ser aberto ao logar.
    /// </summary>
    public class AbrirPontoDeVendaAoLogarEvent
    {
    }
}
