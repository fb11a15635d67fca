/*
 * Selectable user entry for a filter. Nome and Referencia are fixed at construction. Each
 * assignment to Selecionado raises PropertyChanged and then runs the callback from the
 * constructor, even when the value is unchanged.
 */
using System;
using System.ComponentModel;

namespace Otus.Modulo.Agendamentos.ViewModels
{
    public class UsuarioFiltroItem : INotifyPropertyChanged
    {
        private readonly Action _onChanged;
        private bool _selecionado;

        public UsuarioFiltroItem(string nome, string referencia, Action onChanged)
        {
            Nome = nome;
            Referencia = referencia;
            _onChanged = onChanged;
        }

        public string Nome { get; }
        public string Referencia { get; }

        public bool Selecionado
        {
            get => _selecionado;
            set
            {
                _selecionado = value;
                this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Selecionado)));
                // The callback runs after the notification. A null onChanged is skipped.
                _onChanged?.Invoke();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
