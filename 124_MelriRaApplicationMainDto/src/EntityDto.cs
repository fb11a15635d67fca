/*
 * Adds an Ativo flag to EntityVersaoDto; it starts as true.
 */
namespace MelriRa.Application.Main.Dto
{
    public abstract class EntityDto : EntityVersaoDto
    {
        public virtual bool Ativo { get; set; } = true;
    }
}
