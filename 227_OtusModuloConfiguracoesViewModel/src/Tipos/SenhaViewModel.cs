/*
 * Wraps a SenhaDto for editing, keeping Valor in the base class's property store, and builds a new
 * SenhaDto from the current Titulo and Valor on each read of Dto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.Tipos;
using System.Linq.Expressions;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class SenhaViewModel: TipoViewModelBase
    {
        public SenhaViewModel(SenhaDto dto) : base(dto)
        {
            Valor = dto.Valor;
        }

        public string Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public SenhaDto Dto
        {
            get
            {
                // Each read returns a new object, so edits to it never reach this view model.
                var dto = new SenhaDto();
                dto.Titulo = Titulo;
                dto.Valor = Valor.ToStringEmptyWhenNull();
                return dto;
            }
        }
    }
}
