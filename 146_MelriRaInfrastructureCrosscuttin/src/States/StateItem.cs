/*
 * State objects that share one IItens owner. Each Alterar method builds a fresh state bound to
 * that same owner and hands it to Itens.SetarEstado, so any state can switch to any other, itself
 * included.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.States
{
    public class StateItem
    {
        public IItens Itens { get; protected set; }

        public StateItem(IItens itens)
        {
            Itens = itens;
        }

        public void AlterarListagem()
        {
            Itens.SetarEstado(new Listagem(Itens));
        }

        public void AlterarAdicao()
        {
            Itens.SetarEstado(new Adicao(Itens));
        }

        public void AlterarEdicao()
        {
            Itens.SetarEstado(new Edicao(Itens));
        }
    }
}
