/*
 * Abstract base for all attribute editors. It keeps the attribute id and title and makes each
 * subclass build its own DTO through ObterDto.
 */
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.AnunciosShopee.ViewModels.Atributos
{
    public abstract class AtributoViewModel : ViewModelValidationBase
    {
        public abstract AtributoDto ObterDto();

        protected AtributoViewModel(string valueId, string titulo)
        {
            ValueId = valueId;
            Titulo = titulo;
        }

        /// <summary>
        /// Unlike Titulo, this is a plain auto-property and does not go through SetProperty.
        /// </summary>
        public string ValueId { get; set; }

        public string Titulo
        {
            get => GetProperty(() => Titulo);
            set => SetProperty(() => Titulo, value);
        }
    }
}
