/*
 * Manages a form's ordered list of tab view models and tracks which tab is selected. The list is
 * exposed read-only, and TemAbas is recomputed after each add, insert or removal. Changing
 * AbaSelecionada records the chosen tab's view model in ViewModelAbaSelecionada and raises
 * AlterouAbaSelecionadaEvent. Subclasses react to list changes through the virtual
 * AbasOnCollectionChanged hook, which is attached in the constructor and detached in Dispose.
 * Dispose must be the last call, because it sets the backing list to null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public abstract class Formulario : BindableBase, IFormulario
    {
        #region Eventos

        public event EventHandler<IAbaViewModelBase> AlterouAbaSelecionadaEvent;

        #endregion

        #region Abas

        /// <summary>
        /// Private, so only the methods below change the list, and each change reaches the
        /// collection-changed hook.
        /// </summary>
        private ObservableCollection<IAbaViewModelBase> _abas = new ObservableCollection<IAbaViewModelBase>();
        protected Formulario()
        {
            // The hook is attached before any tab exists, so an override sees every addition.
            _abas.CollectionChanged += AbasOnCollectionChanged;
            // -1 marks "no selection". The stored default is 0, so this assignment counts as a
            // change and runs AbaSelecionadaChanged, which returns early because the list is still
            // empty.
            AbaSelecionada = -1;
        }

        protected virtual void AbasOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
        }

        /// <summary>
        /// Each read builds a new wrapper over the same list: later changes show through it, but
        /// two reads do not return the same instance.
        /// </summary>
        public ReadOnlyObservableCollection<IAbaViewModelBase> Abas
        {
            get
            {
                return new ReadOnlyObservableCollection<IAbaViewModelBase>(_abas);
            }
        }

        #region TemAbas

        public bool TemAbas
        {
            get { return GetProperty(() => TemAbas); }
            set { SetProperty(() => TemAbas, value); }
        }
        #endregion

        #region AbaSelecionada

        public int AbaSelecionada
        {
            get { return GetProperty(() => AbaSelecionada); }
            set { SetProperty(() => AbaSelecionada, value, AbaSelecionadaChanged); }
        }
        #endregion

        /// <summary>
        /// supondo que o view model de uma view está sendo usado como relação de view necessita ser definido este campo
        /// para está associando manualmente com a view 
        /// </summary>
        #region ViewModelAbaSelecionada

        public IViewModelBase ViewModelAbaSelecionada
        {
            get { return GetProperty(() => ViewModelAbaSelecionada); }
            set { SetProperty(() => ViewModelAbaSelecionada, value); }
        }
        #endregion

        /// <summary>
        /// Indexes the list directly, so while tabs exist AbaSelecionada must lie between 0 and
        /// Count-1. With no tabs, no event is raised.
        /// </summary>
        private void AbaSelecionadaChanged()
        {
            if (!_abas.Any())
                return;

            OnAlterouAbaSelecionadaEvent(_abas[AbaSelecionada]);
        }
        #endregion

        #region Valido

        public virtual bool Valido
        {
            // All returns true for an empty sequence, so a form without tabs counts as valid.
            get { return _abas.All(x => x.Valido); }
        }
        #endregion

        #region Manipular Abas

        /// <summary>
        /// Appends the tab and moves the selection to index 0. The change callback runs only when
        /// the index actually changes, for example from -1 to 0 on the first add.
        /// </summary>
        public void AdicionarAba(IAbaViewModelBase aba)
        {
            if (HelperObject.IsNull(aba))
                return;

            if (HelperObject.IsNull(_abas))
                return;

            _abas.Add(aba);

            PosicionarNaPrimeiraAba();

            TemAbas = HelperObject.IsNotNull(Abas) && Abas.Count > 0;
        }

        /// <summary>
        /// Positional insert: it neither numbers the tab nor moves the selection.
        /// </summary>
        private void InserirAba(IAbaViewModelBase aba, int posicao)
        {
            if (HelperObject.IsNull(aba))
                return;

            _abas.Insert(posicao, aba);

            TemAbas = HelperObject.IsNotNull(Abas) && Abas.Count > 0;
        }

        /// <summary>
        /// Appends without changing the selection. When numbering, the new tab gets Count+1, so
        /// with two tabs present it is numbered 3.
        /// </summary>
        public void InserirAba(IAbaViewModelBase aba, bool numerar = true)
        {
            if (HelperObject.IsNull(aba))
                return;

            if (numerar)
                aba.SetarNumero((short)(_abas.Count + 1));
            _abas.Add(aba);

            TemAbas = HelperObject.IsNotNull(Abas) && Abas.Count > 0;
        }

        /// <summary>
        /// The tab must be non-null, because its ViewModel is read after the insert.
        /// </summary>
        public void InserirProjetarAba(IAbaViewModelBase aba, int posicao)
        {
            InserirAba(aba, posicao);
            aba.ViewModel.ProjectedAsViewModel();
        }

        public void InserirProjetarAba(IAbaViewModelBase aba, bool numerar = true)
        {
            InserirAba(aba, numerar);
            aba.ViewModel.ProjectedAsViewModel();
        }

        /// <summary>
        /// A null or empty sequence returns without touching the selection or TemAbas.
        /// </summary>
        public void AdicionarAbas(IEnumerable<IAbaViewModelBase> abas)
        {
            var listAbas = abas.ToListEmptyWhenNull();

            if (!listAbas.Any())
                return;

            if (HelperObject.IsNull(_abas))
                return;

            _abas.AddRange(listAbas);

            PosicionarNaPrimeiraAba();

            TemAbas = HelperObject.IsNotNull(Abas) && Abas.Count > 0;
        }

        /// <summary>
        /// Adds every tab first and then projects each view model, so projection sees the complete
        /// list.
        /// </summary>
        public virtual void AdicionarProjetarAbas(params IAbaViewModelBase[] abas)
        {
            AdicionarAbas(abas);

            foreach (var aba in abas.ToListEmptyWhenNull())
                aba.ViewModel.ProjectedAsViewModel();
        }

        public void RemoverAba(IAbaViewModelBase aba)
        {
            _abas.Remove(aba);

            TemAbas = HelperObject.IsNotNull(Abas) && Abas.Count > 0;
        }

        /// <summary>
        /// Yields Count-1, or -1 when the list is empty, because IndexOf of the default null finds
        /// nothing.
        /// </summary>
        public void PosicionarNaUltimaAba()
        {
            AbaSelecionada = _abas.IndexOf(_abas.LastOrDefault());
        }
        public void PosicionarNaPrimeiraAba()
        {
            AbaSelecionada = _abas.IndexOf(_abas.FirstOrDefault());
        }

        #endregion

        #region IDisponible

        /// <summary>
        /// Detaches the hook before Clear, so the override is not notified of the reset. Each tab
        /// is disposed before the list is dropped.
        /// </summary>
        public virtual void Dispose()
        {
            _abas.CollectionChanged -= AbasOnCollectionChanged;
            foreach (var item in _abas)
            {
                item.Dispose();
            }
            _abas.Clear();
            _abas = null;
            TemAbas = false;
        }
        #endregion

        #region Eventos 

        /// <summary>
        /// Sets ViewModelAbaSelecionada before raising the event, so handlers already read the new
        /// view model.
        /// </summary>
        protected virtual void OnAlterouAbaSelecionadaEvent(IAbaViewModelBase e)
        {
            ViewModelAbaSelecionada = e.ViewModel;
            AlterouAbaSelecionadaEvent?.Invoke(this, e);
        }

        #endregion
    }
}
