/*
 * Wraps an integer attribute for editing, with change notification on Valor, and turns it into an
 * AtributoInteiroDto that carries ValueId as Id, the current Valor and Titulo.
 */
using MelriRa.Application.Main.Dto.MercadosLivres;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels.Atributos
{
    public class AtributoInteiroViewModel : AtributoViewModel
    {
        public AtributoInteiroViewModel(string valueId, string titulo, int valor) : base(valueId, titulo)
        {
            Valor = valor;
        }

        public int Valor { get => GetProperty(() => Valor); set => SetProperty(() => Valor, value); }

        /// <summary>
        /// Each call builds a new DTO from the values current at that moment.
        /// </summary>
        public override AtributoDto ObterDto()
        {
            return new AtributoInteiroDto
            {
                Id = ValueId,
                Valor = Valor,
                Titulo = Titulo
            };
        }
    }
}
