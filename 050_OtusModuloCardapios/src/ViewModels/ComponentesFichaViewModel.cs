/*
 * Edits the components of one cardapio item. The constructor copies the given components into a
 * Lista, Gravar stores that Lista's Itens on the item's DTO, and PodeGravar allows saving only
 * while at least one component is not optional.
 */
namespace Otus.Modulo.Cardapios.ViewModels {
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class ComponentesFichaViewModel : ViewModelValidationBase {

        private readonly ItemCardapioViewModel _item;

        public ComponentesFichaViewModel(ItemCardapioViewModel item, IEnumerable<ComponenteDto> componentes) {

            _item = item;

            Componentes = new Lista<ComponenteDto>();
            Componentes.Adicionar(componentes);
        }

        public Lista<ComponenteDto> Componentes {
            get {
                return GetProperty(() => Componentes);
            }
            set {
                SetProperty(() => Componentes, value);
            }
        }

        public void Gravar() {

            _item.Dto.Componentes = Componentes.Itens;
        }

        public bool PodeGravar() {

            // All is true on an empty list, so having no components also blocks saving. Two
            // optional components block it, while one required and one optional allow it.
            var invalido = Componentes.Itens.All(x => x.Opcional);

            return !invalido;
        }
    }
}
