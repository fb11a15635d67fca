/*
 * Empty counterpart whose age always reads 0, the base's unset value.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Hunit
{
    public class AgeChildrenDtoNull : AgeChildrenDto
    {
        public override int AgeChild => 0;
    }
}
