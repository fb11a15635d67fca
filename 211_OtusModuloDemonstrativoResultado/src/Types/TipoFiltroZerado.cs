/*
 * Three filter options, each carrying a label through Descricao; MostrarTodos has implicit value
 * 0, so it is the enum's default value.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Modulo.DemonstrativoResultado.Types
{
    public enum TipoFiltroZerado
    {
        [Descricao("Mostrar todos")]MostrarTodos,
        [Descricao("Esconder zerados no ano")]EsconderZeradosNoAno,
        [Descricao("Esconder zerados no mês atual")]EsconderZeradosNoMes
    }
}
