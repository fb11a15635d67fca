/*
 * Holds an integer setting plus an optional note for editing; the DTO's value is copied into Valor
 * on construction, and Dto packs Titulo and Valor into a new InteiroDto.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class InteiroViewModel : TipoViewModelBase
    {
        /// <summary>
        /// The note defaults to an empty string, so callers holding only a DTO, such as the serial
        /// settings, get a blank Observacao.
        /// </summary>
        public InteiroViewModel(InteiroDto dto, string observacao = "") : base(dto)
        {
            Valor = dto.Valor;
            Observacao = observacao;
        }

        public int Valor { get { return GetProperty(() => Valor); } set { SetProperty(() => Valor, value); } }

        public string Observacao { get { return GetProperty(() => Observacao); } set { SetProperty(() => Observacao, value); } }

        public InteiroDto Dto
        {
            get
            {
                // Only Titulo and Valor go into the new DTO; Observacao is not carried back.
                var dto = new InteiroDto();
                dto.Titulo = Titulo;
                dto.Valor = Valor;
                return dto;
            }
        }
    }
}
