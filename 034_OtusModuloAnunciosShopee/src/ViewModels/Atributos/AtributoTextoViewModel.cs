/*
 * Edits a free-text attribute value together with its unit. It stores both through the base
 * property helpers and copies them, with the id and title, into an AtributoTextoDto.
 */
using MelriRa.Application.Main.Dto.Shopees;

namespace Otus.Modulo.AnunciosShopee.ViewModels.Atributos
{
    public class AtributoTextoViewModel : AtributoViewModel
    {
        public AtributoTextoViewModel(string valueId, string unidade, string titulo, string valor)
            : base(valueId, titulo)
        {
            // Assigned through the setters, so the initial values are stored the same way as later
            // edits.
            Valor = valor;
            Unidade = unidade;
        }

        public string Valor
        {
            get => GetProperty(() => Valor);
            set => SetProperty(() => Valor, value);
        }

        public string Unidade
        {
            get => GetProperty(() => Unidade);
            set => SetProperty(() => Unidade, value);
        }

        public override AtributoDto ObterDto()
        {
            return new AtributoTextoDto()
            {
                Id = ValueId,
                Valor = Valor,
                Titulo = Titulo,
                Unidade = Unidade
            };
        }
    }
}
