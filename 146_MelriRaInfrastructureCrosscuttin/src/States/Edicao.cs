/*
 * State marker Edicao; it adds no behavior and inherits every transition from StateItem.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.States
{
    public class Edicao : StateItem
    {
        public Edicao(IItens itens) : base(itens)
        {
        }
    }
}
