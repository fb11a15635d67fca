/*
 * Codigo always reads empty, whatever the inherited setter stores.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas;

public class FrentistaDtoNull : FrentistaDto
{
    public override string Codigo => string.Empty;
}
