/*
 * Holds one add-on's description and price; the description passes through Check.NotEmpty before
 * it is stored, and the price is kept as given.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Cardapios
{
    public class AdicionalSiteDto
    {
        public AdicionalSiteDto(
            [AllowNull] string descricao,
            decimal preco)
        {
            Descricao = Check.NotEmpty(descricao);
            Preco = preco;
        }

        public string Descricao { get; set; }

        public decimal Preco { get; set; }
    }
}
