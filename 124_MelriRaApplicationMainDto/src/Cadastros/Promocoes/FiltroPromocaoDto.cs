/*
 * Filter criteria for promotions, adding a percentage to the base filter.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Promocoes
{
    public class FiltroPromocaoDto : FiltroDto
    {
        public virtual decimal Percentual { get; set; }
    }
}
