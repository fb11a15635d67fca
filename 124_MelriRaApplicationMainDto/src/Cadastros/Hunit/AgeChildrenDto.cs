/*
 * Holds one child's age as an integer, which defaults to 0.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    [KnownType(typeof(AgeChildrenDtoNull))]
    public class AgeChildrenDto : EntityDto
    {
        public virtual int AgeChild { get; set; }
    }
}
