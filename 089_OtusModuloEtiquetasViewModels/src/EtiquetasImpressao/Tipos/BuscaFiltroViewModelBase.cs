/*
 * Shared base for every label-search filter: it holds the view name, labels per item, a reference
 * text and the DadosTemporarios list of IDado entries. A handler on its own PropertyChanged event
 * pushes each new NumeroEtiquetasPorItem to all entries. Limpar returns everything to defaults.
 */
namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    using System.ComponentModel;
    using DevExpress.Mvvm;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Otus.Modulo.Etiquetas.ViewModels.Tipos;

    public abstract class BuscaFiltroViewModelBase : BindableBase
    {
        protected BuscaFiltroViewModelBase(string view)
        {
            this.View = view;
            // Assigned before the list exists and before the handler below is subscribed, so the
            // initial 1 reaches no entry.
            this.NumeroEtiquetasPorItem = 1;
            this.DadosTemporarios = new Lista<IDado>();
            this.PropertyChanged += this.OnPropertyChanged;
        }

        public abstract ISelecaoCommandParameter SelecaoCommand();

        public string View { get; protected set; }

        public long NumeroEtiquetasPorItem
        {
            get { return this.GetProperty(() => this.NumeroEtiquetasPorItem); }
            set { this.SetProperty(() => this.NumeroEtiquetasPorItem, value); }
        }

        public string Referencia { get; protected set; }

        public string DescricaoReferencia
        {
            get { return this.GetProperty(() => this.DescricaoReferencia); }
            set { this.SetProperty(() => this.DescricaoReferencia, value); }
        }

        /// <summary>
        /// Each read calls the derived SelecaoCommand, so a fresh parameter is produced every time.
        /// </summary>
        public ISelecaoCommandParameter FiltroCommandParameter =>
             this.SelecaoCommand();

        public Lista<IDado> DadosTemporarios { get; protected set; }

        protected virtual void PreencherNumeroEtiquetasPorItem()
        {
            foreach (var itemDado in this.DadosTemporarios.Itens)
                itemDado.SetarQuantidadeEtiquetas(this.NumeroEtiquetasPorItem);
        }

        public virtual void Limpar()
        {
            // The list is emptied before NumeroEtiquetasPorItem goes back to 1, so the handler
            // finds no entries to update. Referencia is reset without a change notification.
            this.DadosTemporarios.Limpar();
            this.Referencia = string.Empty;
            this.DescricaoReferencia = string.Empty;
            this.NumeroEtiquetasPorItem = 1;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "NumeroEtiquetasPorItem")
                this.PreencherNumeroEtiquetasPorItem();
        }
    }
}
