/*
 * Codigo reads 0 and Descricao empty, whatever the inherited setters store.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas;

public class TipoDocumentoPrescritorDtoNull : TipoDocumentoPrescritorDto
{
    public override int Codigo => 0;

    public override string Descricao => string.Empty;
}
