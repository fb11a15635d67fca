/*
 * A classification with a description and a key gesture looked up by an integer sequence.
 */
using MelriRa.Infrastructure.Crosscutting.KeyGesture;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IClassificacao
    {
        string Descricao { get; }

        KeyGestureCustom ObterTecla(int sequencia);
    }
}
