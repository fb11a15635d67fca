/*
 * Shows menus in their stored order so the user can reorder them and save. The constructor fetches
 * the order from the service synchronously, sorts it by Ordem and highlights the first entry. The
 * move commands act on the highlighted entry. Gravar renumbers every entry from its list position,
 * sends the list back and closes the view.
 */
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Cardapios.ViewModels
{
    public class OrdenarCardapioFichaViewModel : NavigationBase
    {
        private readonly IWService _service;

        public OrdenarCardapioFichaViewModel(IWService service)
            : base("Ordenar cardápios")
        {
            _service = service;
            Itens = new Lista<ItemOrdemCardapioDto>();
            var dados = service.Canal<ICardapioModuleService, System.Collections.Generic.IEnumerable<ItemOrdemCardapioDto>>(x => x.ObterOrdemCardapio());
            Itens.Adicionar(dados.OrderBy(x => x.Ordem));
            Itens.PosicionarNoPrimeiro();

            // The can-execute delegates check that the list exists and then defer to
            // PodeMoverParaCima or PodeMoverParaBaixo.
            MoverParaCimaCommand = new DelegateCommand(() => { Itens.MoverParaCima(); }, () => Itens.IsNotNull() && Itens.PodeMoverParaCima());
            MoverParaBaixoCommand = new DelegateCommand(() => { Itens.MoverParaBaixo(); }, () => Itens.IsNotNull() && Itens.PodeMoverParaBaixo());
            GravarCommand = new DelegateCommand(Gravar);
        }

        private void Gravar()
        {
            foreach (ItemOrdemCardapioDto item in Itens.Itens)
            {
                // Ordem is 1-based from the current position: entries at indices 0, 1 and 2 are
                // saved as 1, 2 and 3, whatever values they were loaded with.
                item.Ordem = Itens.Indice(item) + 1;
            }
            _service.Canal<ICardapioModuleService>(x => x.SalvarOrdemCardapio(Itens.Itens));
            FecharView();
        }

        public Lista<ItemOrdemCardapioDto> Itens
        {
            get { return GetProperty<Lista<ItemOrdemCardapioDto>>(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public ICommand MoverParaCimaCommand { get; set; }

        public ICommand MoverParaBaixoCommand { get; set; }

        public ICommand GravarCommand { get; set; }
    }
}
