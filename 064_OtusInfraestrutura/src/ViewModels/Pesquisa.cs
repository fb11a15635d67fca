/*
 * Abstract base for a search panel that keeps a list of search options and one current option,
 * Contexto. Whenever Contexto is set, the PropertyChanged handler clears every option, so
 * switching options starts from empty filters. Adding an option resets Contexto to the first one.
 * Subclasses extend AdicionarOpcao and Dispose to wire each option's results.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
 
namespace Otus.Infraestrutura.ViewModels
{
    public abstract class Pesquisa : BindableBase
    {
        private ObservableCollection<OpcaoBase> _opcoesPesquisa = new ObservableCollection<OpcaoBase>();
        public OpcaoBase Contexto
        {
            get { return GetProperty(() => Contexto); }
            set { SetProperty(() => Contexto, value); }
        }

        public ReadOnlyObservableCollection<OpcaoBase> Opcoes
        {
            // Each read returns a new read-only wrapper over the same live collection, so later
            // additions show up through it but callers cannot add or remove options.
            get { return new ReadOnlyObservableCollection<OpcaoBase>(_opcoesPesquisa); }
        }

        protected Pesquisa()
        {
            PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName != "Contexto") return;
            _opcoesPesquisa.ForEach(x=>x.Limpar());
        }

        public virtual void AdicionarOpcao(OpcaoBase opcaoPesquisa)
        {
            // A null option is rejected. After the add, Contexto goes back to the first option, so
            // with options A and then B added, the current option stays A.
            if (opcaoPesquisa == null) throw new System.Exception("Opção para pesquisa inválida!");

            _opcoesPesquisa.Add(opcaoPesquisa);
            Contexto = _opcoesPesquisa.FirstOrDefault();
        }

        public virtual void Limpar()
        {
            Contexto.Limpar();
        }

        public virtual void Dispose()
        {
            _opcoesPesquisa.Clear();
            _opcoesPesquisa = null;
            PropertyChanged -= OnPropertyChanged;
        }

        public void SetarParametroPersonalizado(IParametroPersonalizado parametroPersonalizado)
        {
            // A null parameter is ignored; otherwise each option receives it.
            if (parametroPersonalizado.IsNull()) return;
            foreach (var opcaoBase in _opcoesPesquisa)
            {
                opcaoBase.SetarParametroPersonalizado(parametroPersonalizado);
            }
        }
    }
}
