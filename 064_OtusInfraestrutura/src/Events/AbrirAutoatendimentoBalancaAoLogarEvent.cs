namespace Otus.Infraestrutura.Events
{
    /// <summary>
    /// Evento que informa que o Autoatendimento da Balança deve ser aberto ao logar.
    /// </summary>
    public class AbrirAutoatendimentoBalancaAoLogarEvent
    {
    }
}
