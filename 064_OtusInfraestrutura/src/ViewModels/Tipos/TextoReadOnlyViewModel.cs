/*
 * A text field type that only passes the DTO to TextoViewModel and adds no members of its own.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using System.Linq.Expressions;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class TextoReadOnlyViewModel : TextoViewModel
    {
        #region Construtor

        public TextoReadOnlyViewModel(TextoDto dto)
            : base(dto)
        {
        }

        #endregion Construtor
    }
}
