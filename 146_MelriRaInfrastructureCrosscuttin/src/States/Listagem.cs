/*
 * State marker Listagem; it adds no behavior and inherits every transition from StateItem.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.States
{
    public class Listagem : StateItem
    {
        public Listagem(IItens itens) : base(itens)
        {
        }
    }
}
