/*
 * Codigo and Descricao getters are fixed at 0 and empty.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas;

public class GeneroDtoNull : GeneroDto
{
    public override int Codigo => 0;

    public override string Descricao => string.Empty;
}
