/*
 * Base class for list-valued settings. The constructor loads the DTO's items into a Lista<T> and
 * wires the add command to the subclass's Adicionar and PodeAdicionar methods. The remove command
 * goes straight to the list. Dto packs Titulo and the current items back into a new ListaDto.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Autoatendimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public abstract class ListaViewModel<T> : TipoViewModelBase
    {
        public Lista<T> Valor { get; set; }

        protected abstract void Adicionar(T obj);

        protected abstract bool PodeAdicionar(T obj);

        protected ListaViewModel(ListaDto dto) : base(dto)
        {
            Valor = new Lista<T>();
            // OfType keeps only the elements that are non-null instances of T, so items of any
            // other type in the DTO are dropped silently.
            Valor.Adicionar(dto.Valor.OfType<T>());
            Valor.PosicionarNoPrimeiro();
            AdicionarCommand = new DelegateCommand<T>(Adicionar, PodeAdicionar);
            // Removing is enabled for any non-null parameter, and that parameter is passed
            // directly to Valor.Remover.
            RemoverCommand = new DelegateCommand<T>(Valor.Remover, obj => obj != null);
        }


        public ListaDto Dto
        {
            get
            {
                var dto = new ListaDto();
                dto.Titulo = Titulo;
                // The items pass through ToListEmptyWhenNull before being cast to IEnumerable<T>.
                dto.Valor = (IEnumerable<T>)Valor.Itens.ToListEmptyWhenNull();
                return dto;
            }
        }

        public ICommand AdicionarCommand { get; set; }

        public ICommand RemoverCommand { get; set; }
    }
}
