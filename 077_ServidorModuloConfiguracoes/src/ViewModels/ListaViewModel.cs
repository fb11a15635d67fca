/*
 * Edits the value lists of a ListaDto. ListaViewModel<T> loads the DTO's items into a Lista<T>,
 * wires the add and remove commands, and rebuilds a ListaDto from Titulo and the current items
 * through Dto. ListaStringViewModel adds the text held in Descricao, and ListaRejeicaoViewModel
 * refuses four fixed codes on top of that.
 */
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class ListaRejeicaoViewModel : ListaStringViewModel
    {
        public ListaRejeicaoViewModel(ListaDto dto) : base(dto)
        {
        }

        protected override bool PodeAdicionar(string obj)
        {
            // Checks the command parameter, not Descricao. For example, "204" is refused while
            // "100" passes.
            return !string.IsNullOrEmpty(obj) &&
                   !HelperBool.In(obj, "750", "539", "204", "781");
        }
    }

    public class ListaStringViewModel : ListaViewModel<string>
    {
        public ListaStringViewModel(ListaDto dto) : base(dto)
        {
        }

        public bool FocoNaDescricao
        {
            get { return GetProperty(() => FocoNaDescricao); }
            set { SetProperty(() => FocoNaDescricao, value); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        protected override void Adicionar(string obj)
        {
            // The text in Descricao is added, not the command argument; Descricao is then cleared
            // for the next entry.
            Valor.Adicionar(Descricao);
            Descricao = string.Empty;
            // Toggling, rather than setting true, gives the flag a new value after every addition,
            // so a change notification is raised each time.
            FocoNaDescricao = !FocoNaDescricao;
        }

        protected override bool PodeAdicionar(string obj)
        {
            return !string.IsNullOrEmpty(obj);
        }
    }

    public abstract class ListaViewModel<T> : TipoViewModelBase
    {
        protected ListaViewModel(ListaDto dto) : base(dto)
        {
            Valor = new Lista<T>();
            // OfType<T> keeps only the DTO entries that are of type T and drops nulls.
            Valor.Adicionar(dto.Valor.OfType<T>());
            Valor.PosicionarNoPrimeiro();
            
            AdicionarCommand = new DelegateCommand<T>(Adicionar, PodeAdicionar);
            // Remove is enabled only for a non-null parameter and goes straight to
            // Lista<T>.Remover.
            RemoverCommand = new DelegateCommand<T>(Valor.Remover, obj => obj != null);
        }

        public Lista<T> Valor { get; set; }

        /// <summary>
        /// A new ListaDto is built on every read, holding the items present at that moment.
        /// </summary>
        public ListaDto Dto => new ListaDto
        {
            Titulo = Titulo,
            Valor = Valor.Itens.ToListEmptyWhenNull()
        };

        protected abstract void Adicionar(T obj);
        protected abstract bool PodeAdicionar(T obj);

        public ICommand AdicionarCommand { get; set; }
        public ICommand RemoverCommand { get; set; }
    }
}
