/*
 * Base for list screens. It takes its title from a throwaway TViewModel when that type implements
 * IViewModelTitulo; otherwise it passes null. It creates paged Itens and a PesquisaPaginacao bound
 * to them. Limpar clears both, and Dispose releases both and sets them to null.
 */
using System.Windows.Input;
using DevExpress.Mvvm;


namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaBase<TDto, TViewModel> : MelriRa.Infrastructure.Crosscutting.Mvvm.NavigationBase
        where TDto : class
        where TViewModel : class, MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelBase, new()
    {
        protected ListaBase() : base((new TViewModel() as MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelTitulo)?.ToTituloLista())
        {
            // 20 records per page; ScrollChanged requests more only after a multiple of 20 has
            // been loaded.
            Itens = new ItensPaginacao<TDto, TViewModel>(20);
            // The search is given the same Itens instance that it will fill.
            SetarTipoPesquisa(new PesquisaPaginacao(Itens));

            LimparCommand = new DelegateCommand(Limpar);
        }
        public virtual void Limpar()
        {
            Itens.Limpar();
            Pesquisa.Limpar();
        }
        public Pesquisa Pesquisa { get; private set; }
        public Itens<TDto, TViewModel> Itens { get; protected set; }
        public ICommand LimparCommand { get; set; }
        public void SetarTipoPesquisa(Pesquisa pesquisa)
        {
            // Replacing the search disposes the previous one first, so only one is alive.
            Pesquisa?.Dispose();
            Pesquisa = pesquisa;
        }

        public override void Dispose()
        {
            Itens?.Dispose();
            Itens = null;

            Pesquisa?.Dispose();
            Pesquisa = null;
            
            base.Dispose();
        }
    }
}
