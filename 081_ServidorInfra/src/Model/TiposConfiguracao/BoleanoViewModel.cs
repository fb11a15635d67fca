/*
 * Editable view model for a boolean configuration entry. It copies the title and value from the
 * DTO, keeps an optional note, and on each read of Dto builds a new DTO from the current title and
 * value.
 */
using System.Linq.Expressions;
using Zenrizo.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Servidor.Infra.Model.TiposConfiguracao
{
    public class BoleanoViewModel : TipoViewModelBase
    {
        public BoleanoViewModel(BoleanoDto dto, string observacao = "")
            : base(dto)
        {
            Valor = dto.Valor;
            Observacao = observacao;
        }

        public bool Valor
        {
            get { return GetProperty<bool>(() => Valor); }

            set { SetProperty(() => Valor, value); }
        }
        public string Observacao
        {
            get { return GetProperty<string>(() => Observacao); }

            set { SetProperty(() => Observacao, value); }
        }

        public BoleanoDto Dto
        {
            get
            {
                // Observacao is not carried in the DTO, so the note exists only in this view
                // model.
                return new BoleanoDto()
                           {
                               Titulo = Titulo,
                               Valor = Valor
                           };
            }
        }
    }
}
