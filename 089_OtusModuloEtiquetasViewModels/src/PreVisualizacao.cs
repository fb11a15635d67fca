/*
 * Groups a page, label and field view model for a preview and turns any property change on any of
 * them into a change notification of its own, so one binding can refresh the preview.
 */
using System;
using System.ComponentModel;
using DevExpress.Mvvm;

namespace Otus.Modulo.Etiquetas.ViewModels
{
    public class PreVisualizacao : BindableBase, IDisposable
    {
        /// <summary>
        /// None of the three arguments may be null, since each is subscribed to immediately.
        /// </summary>
        public PreVisualizacao(PaginaViewModel pagina, EtiquetaViewModel etiqueta, CampoViewModel campo)
        {
            Pagina = pagina;
            Etiqueta = etiqueta;
            Campo = campo;

            Pagina.PropertyChanged += OnPropertyChanged;
            Etiqueta.PropertyChanged += OnPropertyChanged;
            Campo.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged();
        }

        public PaginaViewModel Pagina { get; set; }

        public EtiquetaViewModel Etiqueta { get; set; }

        public CampoViewModel Campo { get; set; }

        /// <summary>
        /// Detaches the handlers; without this the child view models keep referencing this object
        /// through their events.
        /// </summary>
        public void Dispose()
        {
            Pagina.PropertyChanged -= OnPropertyChanged;
            Etiqueta.PropertyChanged -= OnPropertyChanged;
            Campo.PropertyChanged -= OnPropertyChanged;
        }
    }
}
