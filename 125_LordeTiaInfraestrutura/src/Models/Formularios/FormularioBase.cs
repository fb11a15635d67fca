/*
 * Base for a tabbed form. It keeps a list of tab view models, tracks the selected tab index and
 * copies that tab's advance-button label into its own property. The form counts as valid only when
 * every tab is valid.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.ViewModels;

namespace LordeTia.Infraestrutura.Models.Formularios
{
    public class FormularioBase : Base, IFormulario, IDisposable
    {
        protected ObservableCollection<AbaViewModelBase> _abas = new ObservableCollection<AbaViewModelBase>();
        protected FormularioBase(ICor cor)
        {
            Cor = cor;
        }

        /// <summary>
        /// Each read builds a new read-only wrapper over _abas, so it shows tabs that subclasses
        /// add later, but callers cannot add or remove tabs through it.
        /// </summary>
        public ReadOnlyObservableCollection<AbaViewModelBase> Abas => new ReadOnlyObservableCollection<AbaViewModelBase>(_abas);

        public AbaViewModelBase TabItem
        {
            get { return GetProperty(() => TabItem); }
            set { SetProperty(() => TabItem, value); }
        }

        public int AbaSelecionada
        {
            get { return GetProperty(() => AbaSelecionada); }
            set
            {
                // The callback runs only after the value has changed. With no tabs it does
                // nothing. Otherwise it copies the selected tab's label, so index 1 takes the
                // second tab's label.
                SetProperty(() => AbaSelecionada, value, () =>
                {
                    if (Abas.Count == 0)
                    {
                        return;
                    }
                    DescricaoBotaoAvancar = Abas[AbaSelecionada].ViewModel.DescricaoBotaoAvancar;
                });
            }
        }

        public string DescricaoBotaoAvancar
        {
            get { return GetProperty(() => DescricaoBotaoAvancar); }
            set { SetProperty(() => DescricaoBotaoAvancar, value); }
        }

        /// <summary>
        /// With no tabs this is true, because All over an empty list is true.
        /// </summary>
        public bool Valido => _abas.All(x => x.Valido);

        public void Dispose()
        {
            _abas.Clear();

            _abas = null;
        }
    }
}
