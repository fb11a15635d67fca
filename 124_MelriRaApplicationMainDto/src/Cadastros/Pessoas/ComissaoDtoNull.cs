/*
 * Only the getters are overridden to return 0 and empty, so inherited setters still run but their
 * stored values never surface.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas;

public class ComissaoDtoNull : ComissaoDto
{
    public override int Codigo => 0;

    public override string Descricao => string.Empty;
}
