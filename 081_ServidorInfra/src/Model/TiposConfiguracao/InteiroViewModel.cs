/*
 * Binds an integer configuration value copied from the DTO. Each read of Dto returns a new DTO
 * holding the current title and value, so edits are seen only through that copy.
 */
using Zenrizo.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Servidor.Infra.Model.TiposConfiguracao
{
    public class InteiroViewModel : TipoViewModelBase
    {
        public InteiroViewModel(InteiroDto dto) : base(dto)
        {
            Valor = dto.Valor;
        }

        public int  Valor
        {
            get { return GetProperty<int>(() => Valor); }

            set { SetProperty(() => Valor, value); }
        }

        public InteiroDto Dto
        {
            get
            {
                return new InteiroDto
                {
                    Titulo = Titulo,
                    Valor = Valor
                };
            }
        }
    }
}
