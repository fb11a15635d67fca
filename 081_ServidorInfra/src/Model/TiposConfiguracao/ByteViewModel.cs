/*
 * Holds a configuration entry's byte array value as a bindable property, taken from the DTO
 * together with the title.
 */
using Zenrizo.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;

namespace Servidor.Infra.Model.TiposConfiguracao
{
    public class ByteViewModel : TipoViewModelBase
    {
        public ByteViewModel(ByteDto dto) : base(dto)
        {
            Valor = dto.Valor;
        }

        public byte[]  Valor
        {
            get { return GetProperty<byte[]>(() => Valor); }

            set { SetProperty(() => Valor, value); }
        }

    }
}
