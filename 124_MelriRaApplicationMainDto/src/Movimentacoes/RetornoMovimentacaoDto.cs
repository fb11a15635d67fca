/*
 * Pairs a MovimentacaoDto, which starts as its null-object type, with a message.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class RetornoMovimentacaoDto
    {
        public MovimentacaoDto MovimentacaoDto { get; set; } = new MovimentacaoDtoNull();
        public string Mensagem { get; set; } = string.Empty;
    }
}
