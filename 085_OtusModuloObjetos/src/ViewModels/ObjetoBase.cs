/*
 * Abstract view-model base over an ObjetoDto; the serial and other variants derive from it.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;

namespace Otus.Modulo.Objetos.ViewModels
{
    public abstract class ObjetoBase : ViewModelDtoBase<ObjetoDto>
    {
        protected ObjetoBase(ObjetoDto dto)
            : base(dto)
        { }

    }
}
