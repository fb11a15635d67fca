/*
 * Interaction item over a list of ItemEstoque records. SpaceCommand is wired to Selecionar, which
 * acts on the highlighted record.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{ 
    public class ItemInteracaoListaRegistrosPafEcf : ItemInteracaoBase<ItemInteracaoListaRegistrosPafEcf, Lista<ItemEstoque>>
    {
        public ItemInteracaoListaRegistrosPafEcf()
        {
        }

        public ItemInteracaoListaRegistrosPafEcf(string descricao, Lista<ItemEstoque> valor)
            : base(descricao, valor)
        {
            SpaceCommand = new DelegateCommand(Selecionar);
        }

        public ICommand SpaceCommand { get; set; }

        /// <summary>
        /// Calls Selecionar with no argument on the highlighted record.
        /// </summary>
        public void Selecionar() => Valor.ItemSelecionado.Selecionar();

        public override void Limpar() => Valor.Limpar();
    }
}
