/*
 * Bindable option with fixed, non-null Id and Valor and two mutable flags, Selecionado and
 * Habilitado, whose setters raise PropertyChanged with the property name only when the value
 * actually changes. A new instance starts enabled, and null id or valor is rejected with
 * ArgumentNullException.
 */
using System;
using System.ComponentModel;

namespace MelriRa.Application.Main.Dto.Shopees
{
    public class AtributoOpcaoSelecionavelViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        
        private bool _selecionado;
        private bool _habilitado;

        private readonly string _id;
        private readonly string _valor;

        public string Id
        {
            get { return _id; }
        }

        public string Valor
        {
            get { return _valor; }
        }


        public bool Selecionado
        {
            get { return _selecionado; }
            set
            {
                // Assigning the current value returns early, so bound views get no redundant
                // notifications; Habilitado uses the same guard.
                if (_selecionado == value) return;
                _selecionado = value;
                Notificar("Selecionado");
            }
        }

        public bool Habilitado
        {
            get { return _habilitado; }
            set
            {
                if (_habilitado == value) return;
                _habilitado = value;
                Notificar("Habilitado");
            }
        }

        private void Notificar(string propriedade)
        {
            // Copying the handler to a local first keeps a subscriber that is removed between the
            // null check and the call from causing a NullReferenceException.
            var eventHandler = PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propriedade));
            }
        }

        public AtributoOpcaoSelecionavelViewModel(string id, string valor, bool selecionado = false)
        {
            if (id == null) throw new ArgumentNullException("id");
            if (valor == null) throw new ArgumentNullException("valor");

            // Written to the field rather than the property, so no event is raised during
            // construction.
            _habilitado = true;

            _id = id;
            _valor = valor;
            // Goes through the setter; with the default false it returns at the equality check,
            // and no handler can be attached yet in either case.
            Selecionado = selecionado;
        }
    }
}
