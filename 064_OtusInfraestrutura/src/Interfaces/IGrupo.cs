/*
 * A group with its description, an underlined variant of it and an ICor colour.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IGrupo
    {
        string Descricao { get; }
        string DescricaoUnderLine { get; }
        ICor Cor { get; }
    }
}
