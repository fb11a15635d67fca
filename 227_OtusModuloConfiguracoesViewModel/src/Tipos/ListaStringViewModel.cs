/*
 * An editable list of strings fed by the Descricao text field. The list is taken from the ListaDto
 * and each add appends the typed text.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class ListaStringViewModel : ListaViewModel<string>
    {
        public ListaStringViewModel(ListaDto dto) : base(dto) { }

        public bool FocoNaDescricao { get { return GetProperty(() => FocoNaDescricao); } set { SetProperty(() => FocoNaDescricao, value); } }
        public string Descricao { get { return GetProperty(() => Descricao); } set { SetProperty(() => Descricao, value); } }

        protected override void Adicionar(string obj)
        {
            // The command parameter is ignored here and the entry comes from Descricao, while
            // PodeAdicionar checks the parameter instead.
            Valor.Adicionar(Descricao);
            Descricao = string.Empty;
            // Flipping FocoNaDescricao always changes its value, so a bound focus trigger fires on
            // every add.
            FocoNaDescricao = !FocoNaDescricao;
        }

        protected override bool PodeAdicionar(string obj)
        {
            return !string.IsNullOrEmpty(obj);
        }
    }
}
