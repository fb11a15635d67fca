/*
 * Shared base for attribute editors that keeps the attribute id and a notifying title, and makes
 * each subclass supply ObterDto to turn its edited state into a DTO.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels.Atributos
{
    public abstract class AtributoViewModel : ViewModelValidationBase
    {
        /// <summary>
        /// ValueId is a plain property and raises no change notification, unlike Titulo.
        /// </summary>
        public string ValueId { get; set; }
        public string Titulo { get => GetProperty(() => Titulo); set => SetProperty(() => Titulo, value); }
            
        public abstract AtributoDto ObterDto();

        protected AtributoViewModel(string valueId, string titulo)
        {
            ValueId = valueId;
            Titulo = titulo;
        }
    }
}
