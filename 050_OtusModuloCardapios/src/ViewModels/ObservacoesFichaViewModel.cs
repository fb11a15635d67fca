/*
 * Lets the user split a menu's observations between two lists: ones available for the menu and
 * ones applied to a group of menu items. The constructor fills the selected list with the distinct
 * observations already on the items and the available list with the menu's other ones, then reads
 * the observation limits from the first item. Commands move the highlighted text between the lists
 * or add new text to the available list. Each change raised by the selected list is copied back
 * into every item's Dto.Observacoes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Cardapios.ViewModels
{
    public class ObservacoesFichaViewModel : ViewModelValidationBase
    {
        /// <summary>
        /// Items whose Dto.Observacoes are overwritten whenever the selected list changes; not null
        /// after construction.
        /// </summary>
        private readonly IEnumerable<ItemCardapioViewModel> _itens;

        public ObservacoesFichaViewModel(CardapioDto dto, IEnumerable<ItemCardapioViewModel> itens)
        {
            _itens = itens.ToListEmptyWhenNull();
            ObservacoesCadastradas = new Lista<string>();
            ObservacoesSelecionadas = new Lista<string>();
            // The selected set is the distinct union of all items' observations, and the available
            // set is the menu's observations minus that union. Example: menu {A,B,C} with items
            // {A} and {A,B} gives selected {A,B} and available {C}.
            var novaListaObservacoes = _itens.SelectMany(x => x.Dto.Observacoes).Distinct().ToListEmptyWhenNull();
            var obs = dto.Observacoes.Except(novaListaObservacoes).ToListEmptyWhenNull();
            // Limits come from the first item only, so itens must contain at least one element
            // here.
            Minimo = _itens.FirstOrDefault().Dto.MinimoObservacao;
            // A stored maximum of 0 is shown as 1.
            Maximo = _itens.FirstOrDefault().Dto.MaximoObservacao.Equals(0) ? 1 : _itens.FirstOrDefault().Dto.MaximoObservacao;
            ObservacoesCadastradas.Adicionar(obs);
            ObservacoesSelecionadas.Adicionar(novaListaObservacoes);
            // The handler is attached after the initial fill, so loading the lists does not write
            // back to the items.
            ObservacoesSelecionadas.AlterouEvent += ObservacoesSelecionadasOnAlterouEvent;

            AdicionarObservacaoCommand = new DelegateCommand(AdicionarObservacao, PodeAdicionarObservacao);
            SelecionarObservacaoCommand = new DelegateCommand(SelecionarObservacao, PodeSelecionarObservacao);
            RemoverObservacaoCommand = new DelegateCommand(RemoverObservacao, PodeRemoverObservacao);
        }

        private void AdicionarObservacao()
        {
            // New text goes only into the available list. Clearing Observacao afterwards makes
            // PodeAdicionarObservacao false until more text is typed.
            ObservacoesCadastradas.Adicionar(HelperString.CopiarTexto(Observacao, 190));
            Observacao = string.Empty;
        }

        private bool PodeAdicionarObservacao()
        {
            return !string.IsNullOrWhiteSpace(Observacao);
        }

        private void SelecionarObservacao()
        {
            // ItemSelecionado is read for the add before Remover is called on the same list.
            ObservacoesSelecionadas.Adicionar(ObservacoesCadastradas.ItemSelecionado);
            ObservacoesCadastradas.Remover(ObservacoesCadastradas.ItemSelecionado);
        }

        private bool PodeSelecionarObservacao()
        {
            return ObservacoesCadastradas.PossuiItemSelecionado;
        }

        private void RemoverObservacao()
        {
            ObservacoesCadastradas.Adicionar(ObservacoesSelecionadas.ItemSelecionado);
            ObservacoesSelecionadas.Remover(ObservacoesSelecionadas.ItemSelecionado);
        }

        private bool PodeRemoverObservacao()
        {
            return ObservacoesSelecionadas.PossuiItemSelecionado;
        }

        public string Observacao
        {
            get { return GetProperty<string>(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public int Minimo
        {
            get { return GetProperty<int>(() => Minimo); }
            set { SetProperty(() => Minimo, value); }
        }

        public int Maximo
        {
            get { return GetProperty<int>(() => Maximo); }
            set { SetProperty(() => Maximo, value); }
        }

        private void ObservacoesSelecionadasOnAlterouEvent(object sender, IEnumerable<string> enumerable)
        {
            foreach (ItemCardapioViewModel item in _itens)
            {
                // Every item receives the full current selected list, so all items end up with the
                // same observations.
                item.Dto.Observacoes = ObservacoesSelecionadas.Itens.ToListEmptyWhenNull();
            }
        }

        public Lista<string> ObservacoesCadastradas
        {
            get { return GetProperty<Lista<string>>(() => ObservacoesCadastradas); }
            set { SetProperty(() => ObservacoesCadastradas, value); }
        }

        public Lista<string> ObservacoesSelecionadas
        {
            get { return GetProperty<Lista<string>>(() => ObservacoesSelecionadas); }
            set { SetProperty(() => ObservacoesSelecionadas, value); }
        }

        public IEnumerable<string> Observacoes
        {
            // Union drops duplicates, so text that is in both lists appears once.
            get { return ObservacoesCadastradas.Itens.Union(ObservacoesSelecionadas.Itens); }
        }

        public ICommand AdicionarObservacaoCommand { get; set; }
        public ICommand SelecionarObservacaoCommand { get; set; }
        public ICommand RemoverObservacaoCommand { get; set; }

        public override void Dispose()
        {
            // The handler is detached before the lists are disposed, so their teardown does not
            // write back to the items.
            ObservacoesSelecionadas.AlterouEvent -= ObservacoesSelecionadasOnAlterouEvent;
            ObservacoesSelecionadas.Dispose();
            ObservacoesCadastradas.Dispose();
            base.Dispose();
        }
    }
}
