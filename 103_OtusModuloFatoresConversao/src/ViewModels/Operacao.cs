/*
 * Bindable selector between Divisao and Multiplicacao for a conversion factor's operation. The
 * constructor fills a fixed two-item list and selects Multiplicacao. SetarOperacao maps a bool to
 * one of the two items, found by type.
 */
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Mvvm;

namespace Otus.Modulo.FatoresConversao.ViewModels
{
    public class Operacao : BindableBase
    {
        private readonly ObservableCollection<Opcao> _opcoes;

        public Operacao()
        {
            // Itens exposes the options in this order: Divisao first, then Multiplicacao.
            _opcoes = new ObservableCollection<Opcao>
            {
                new Divisao(),
                new Multiplicacao(),
            };

            SetarParaMultiplicacao();
        }

        /// <summary>
        /// Each read creates a new read-only wrapper over the same list, so callers cannot add or
        /// remove options.
        /// </summary>
        public ReadOnlyObservableCollection<Opcao> Itens => new ReadOnlyObservableCollection<Opcao>(_opcoes);

        public Opcao Selecionado
        {
            get => GetProperty(() => Selecionado);
            set => SetProperty(() => Selecionado, value);
        }

        public void SetarOperacao(bool multiplicacao)
        {
            if (multiplicacao)
            {
                SetarParaMultiplicacao();
                return;
            }

            SetarParaDivisao();
        }

        private void SetarParaMultiplicacao()
        {
            // The list always holds one Multiplicacao, so this picks the same instance each time
            // and is never null.
            Selecionado = Itens.FirstOrDefault(x => x is Multiplicacao);
        }

        private void SetarParaDivisao()
        {
            Selecionado = Itens.FirstOrDefault(x => x is Divisao);
        }
    }
}
