/*
 * Null-object value kind reading code 0 and an empty description, ignoring assignments.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado
{
    public class TipoValorDtoNull : TipoValorDto
    {
        public override int Codigo { get { return 0; } }
        public override string Descricao { get { return string.Empty; } }
    }
}
