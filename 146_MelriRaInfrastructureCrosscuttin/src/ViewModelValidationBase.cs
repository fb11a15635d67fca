/*
 * View-model base that keeps Valido in step with the inherited Valid value by listening to its own
 * PropertyChanged event; Dispose removes that handler.
 */
using System;
using System.ComponentModel;
using DevExpress.Mvvm;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    [Serializable]
    public abstract class ViewModelValidationBase : Validation, IDisposable
    {
        protected ViewModelValidationBase()
        {
            base.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            this.SetarValido(propertyChangedEventArgs);
        }

        private void SetarValido(PropertyChangedEventArgs e)
        {
            // Setting Valido raises PropertyChanged for Valido itself, so skipping that name stops
            // the handler from re-entering on its own update.
            if(e.PropertyName != nameof(Valido))
                Valido = Valid;
        }

        #region [ Properties ]

        public virtual bool Valido
        {
            get { return GetProperty(() => Valido); }
            set { SetProperty(() => Valido, value); }
        }

        #endregion

        #region [ IDispose ]

        public virtual void Dispose()
        {
            PropertyChanged -= OnPropertyChanged;
        }

        #endregion
    }
}
