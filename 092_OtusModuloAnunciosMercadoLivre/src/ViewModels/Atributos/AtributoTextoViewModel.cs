/*
 * Wraps a free-text attribute with change notification on Valor and a Required rule that rejects
 * null or empty text, then packs Id, Valor and Titulo into an AtributoTextoDto.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.MercadosLivres;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels.Atributos
{
    public class AtributoTextoViewModel : AtributoViewModel
    {
        public AtributoTextoViewModel(string valueId, string titulo, string valor) : base(valueId, titulo)
        {
            Valor = valor;
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Campo obrigatório.")]
        public string Valor
        {
            get => GetProperty(() => Valor);
            set => SetProperty(() => Valor, value);
        }

        /// <summary>
        /// Each call builds a new DTO from the current values.
        /// </summary>
        public override AtributoDto ObterDto()
        {
            return new AtributoTextoDto
            {
                Id = ValueId,
                Valor = Valor,
                Titulo = Titulo
            };
        }
    }
}
