/*
 * Binds a text configuration value copied from the DTO and returns a new DTO with the current
 * title and value on each read of Dto; the file and folder selection view models build on this
 * class.
 */
using Zenrizo.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Servidor.Infra.Model.TiposConfiguracao
{
    public class TextoViewModel : TipoViewModelBase
    {
        public TextoViewModel(TextoDto dto) : base(dto)
        {
            Valor = dto.Valor;
        }

        public string  Valor
        {
            get { return GetProperty<string>(() => Valor); }

            set { SetProperty(() => Valor, value); }
        }
        public TextoDto Dto
        {
            get
            {
                return new TextoDto
                {
                    Titulo = Titulo,
                    Valor = Valor
                };
            }
        }
    }
}
