/*
 * Extends TextoViewModel with a bindable note and a minimum height. The height is 26 unless the
 * caller passes another value, and the note defaults to an empty string. The DTO goes to the base
 * class unchanged.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using System.Linq.Expressions;

namespace Otus.Infraestrutura.ViewModels.Tipos
{
    public class TextoObservacaoViewModel : TextoViewModel
    {
        #region Construtor

        public TextoObservacaoViewModel(TextoDto dto, string observacao = "", int minHeight = 26)
            : base(dto)
        {
            Observacao = observacao;
            MinHeight = minHeight;
        }

        #endregion Construtor

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public int MinHeight
        {
            get { return GetProperty(() => MinHeight); }
            set { SetProperty(() => MinHeight, value); }
        }
    }
}
