/*
 * View model for a yes/no listing attribute: a bindable Valor next to the id and title kept by
 * AtributoViewModel, turned into an AtributoBoleanoDto for saving.
 */
using MelriRa.Application.Main.Dto.MercadosLivres;
using Otus.Modulo.AnunciosMercadoLivre.ViewModels;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels.Atributos
{
    public class AtributoBoleanoViewModel : AtributoViewModel
    {
        public AtributoBoleanoViewModel(string valueId, string titulo, bool valor) : base(valueId, titulo)
        {
            Valor = valor;
        }

        public bool Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        /// <summary>
        /// Creates a new DTO on each call, so later changes to Valor do not alter one already
        /// returned.
        /// </summary>
        public override AtributoDto ObterDto()
        {
            var dto = new AtributoBoleanoDto();
            dto.Id = ValueId;
            dto.Valor = Valor;
            dto.Titulo = Titulo;
            return dto;
        }
    }
}
