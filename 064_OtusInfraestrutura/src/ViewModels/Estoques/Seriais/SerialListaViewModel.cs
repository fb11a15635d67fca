/*
 * Unpaged, selectable list of serials that is searched through OpcaoSerial and offers a select-all
 * flag.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.ViewModels.Estoques.Seriais
{
    public class SerialListaViewModel : ListaSelecaoSemPaginacao<EstoqueSerialDto, SerialDto, SerialItemViewModel>
    {
        public SerialListaViewModel() : base(new OpcaoSerial())
        {
        }

        private void SelecionarTodos()
        {
            foreach (var serial in Itens.Data)
            {
                serial.Selecionado = TodosSelecionados;
            }
        }

        public bool TodosSelecionados
        {
            get { return GetProperty(() => TodosSelecionados); }
            // SelecionarTodos is the setter's callback and copies the new value to every item
            // currently in Itens.Data. Items added to the list afterwards are not changed.
            set { SetProperty(() => TodosSelecionados, value, SelecionarTodos); }
        }
    }
}
