/*
 * Base for search options bound to a view. It holds the search text and the focus and tab flags,
 * plus a search command that subclasses set. An event hands each result to subscribers, with the
 * option itself as sender.
 */
using DevExpress.Mvvm;
using System;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Options
{
    public abstract class OpcaoBase : BindableBase
    {
        public event EventHandler<object> ResultadoEvent;

        public string Informacao
        {
            get => GetProperty(() => Informacao);
            set => SetProperty(() => Informacao, value);
        }

        public bool TabStopFiltroPesquisa
        {
            get => GetProperty(() => TabStopFiltroPesquisa);
            set => SetProperty(() => TabStopFiltroPesquisa, value);
        }

        public bool FocoNaPesquisa
        {
            get => GetProperty(() => FocoNaPesquisa);
            set => SetProperty(() => FocoNaPesquisa, value);
        }

        public ICommand PesquisarCommand { get; set; }

        public virtual void Limpar()
        {
            Informacao = string.Empty;
            // Flips the flag instead of setting it to true, so every call changes the value and
            // raises a notification the view can react to.
            FocoNaPesquisa = !FocoNaPesquisa;
        }

        public virtual void SetarParametroPersonalizado(IParametroPersonalizado parametroPersonalizado)
        {
            
        }

        public abstract string Descricao { get; }

        protected virtual void OnResultadoEvent(object e)
        {
            ResultadoEvent?.Invoke(this, e);
        }

        public virtual void Dispose()
        {
            // Disposal only resets state through Limpar, including any override of it.
            Limpar();
        }
    }
}
