/*
 * Wraps a byte-array setting from a ByteDto for data binding, copying the DTO's value into the
 * observable Valor property when the view model is built.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Configuracoes.ViewModels.Tipos
{
    public class ByteViewModel : TipoViewModelBase
    {
        public ByteViewModel(ByteDto dto)
            : base(dto)
        {
            Valor = dto.Valor;
        }
        
        public byte[] Valor { get { return GetProperty(() => Valor); } set { SetProperty(() => Valor, value); } }
    }
}
