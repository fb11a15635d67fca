/*
 * Binds a password configuration value copied from the DTO. Reading Dto builds a new DTO from the
 * current title, with the value passed through HelperString.ToStringEmptyWhenNull.
 */
using Zenrizo.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Servidor.Infra.Model.TiposConfiguracao
{
    public class SenhaViewModel : TipoViewModelBase
    {
        public SenhaViewModel(SenhaDto dto) : base(dto)
        {
            Valor = dto.Valor;
        }

        public string  Valor
        {
            get { return GetProperty<string>(() => Valor); }

            set { SetProperty(() => Valor, value); }
        }

        public SenhaDto Dto
        {
            get
            {
                return new SenhaDto
                {
                    Titulo = Titulo,
                    Valor = HelperString.ToStringEmptyWhenNull(Valor)
                };
            }
        }

    }
}
