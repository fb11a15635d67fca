namespace Otus.Infraestrutura.Events
{
    /// <summary>
    /// Evento que informa que o campo de Busca Rápida do PDV deve ser ocultado.
    /// </summary>
    public class OcultarBuscaRapida
    {
    }
}
