/*
 * Combo box list of DTOs: the constructor fills the list through Adicionar, and Dto returns
 * whichever item is currently selected.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Collections.Generic;

namespace Otus.Modulo.Contas.ViewModels
{
    public abstract class ComboBoxViewModel<T> : Lista<T>
    {
        public abstract string Descricao { get; }

        protected abstract ComboBoxViewModel<T> CriarNulo();

        protected ComboBoxViewModel(IEnumerable<T> dto)
        {
            Adicionar(dto);
        }

        public virtual void Posicionar(T dto)
        {
            if (!PossuiItemSelecionado)
            {
                PosicionarNoPrimeiro();
            }
        }

        /// <summary>
        /// Callers get the subclass's null object instead of this list whenever Valido is false.
        /// </summary>
        public ComboBoxViewModel<T> Criar()
        {
            if (!Valido)
            {
                return CriarNulo();
            }
            return this;
        }

        public virtual T Dto() => ItemSelecionado;
    }
}
