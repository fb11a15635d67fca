/*
 * Exposes a decimal configuration value as a bindable property, copied from the DTO at
 * construction, and builds a new DTO from the current title and value each time Dto is read.
 */
using System.Linq.Expressions;
using Zenrizo.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Servidor.Infra.Model.TiposConfiguracao
{
    public class DecimalViewModel : TipoViewModelBase
    {

        public DecimalViewModel(DecimalDto dto) : base(dto)
        {
            Valor = dto.Valor;
        }

        public decimal Valor
        {
            get { return GetProperty<decimal>(() => Valor); }

            set { SetProperty(() => Valor, value); }
        }


        public DecimalDto Dto
        {
            get
            {
                return new DecimalDto
                {
                    Titulo = Titulo,
                    Valor = Valor
                };
            }
        }
    }
}
