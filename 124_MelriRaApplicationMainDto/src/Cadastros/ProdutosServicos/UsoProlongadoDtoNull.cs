/*
 * Null-object prolonged-use entry: reads always give code 0 and an empty description, whatever is
 * assigned.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class UsoProlongadoDtoNull : UsoProlongadoDto
    {
        public override int Codigo
        {
            get { return 0; }
        }

        public override string Descricao
        {
            get { return string.Empty; }
        }
    }
}
