/*
 * A string list that stores its entries in upper case. The text in Descricao is upper-cased with
 * the current culture, added to the list, and then the field is cleared and focus is toggled.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class ListaStringToUpperViewModel : ListaStringViewModel
    {
        public ListaStringToUpperViewModel(ListaDto dto) : base(dto) { }

        protected override void Adicionar(string obj)
        {
            Valor.Adicionar(Descricao.ToUpper());
            Descricao = string.Empty;
            FocoNaDescricao = !FocoNaDescricao;
        }
    }
}
