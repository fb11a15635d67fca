/*
 * Adds a Personalizado property to EntityDto. It starts as a PersonalizadoDtoNull instance instead
 * of null, so a new object already has a value to read.
 */
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;

namespace MelriRa.Application.Main.Dto
{
    public abstract class EntityPersonalizadoBaseDto : EntityDto
    {
        private PersonalizadoDto _personalizado = new PersonalizadoDtoNull();
        public virtual PersonalizadoDto Personalizado
        {
            get => _personalizado;
            set => _personalizado = value;
        }
    }
}
