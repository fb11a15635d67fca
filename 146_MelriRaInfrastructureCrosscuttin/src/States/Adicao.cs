/*
 * State marker Adicao; it adds no behavior and inherits every transition from StateItem.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.States
{
    public class Adicao : StateItem
    {
        public Adicao(IItens itens) : base(itens)
        {
        }
    }
}
