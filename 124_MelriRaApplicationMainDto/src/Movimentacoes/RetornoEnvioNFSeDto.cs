/*
 * Returns a send result made of two sequences, which start as empty enumerables instead of null,
 * plus a message.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class RetornoEnvioNFSeDto
    {
        public IEnumerable<string> MovimentacoesReferencia { get; set; } = Enumerable.Empty<string>();
        public IEnumerable<MovimentacaoDto> Movimentacoes { get; set; } = Enumerable.Empty<MovimentacaoDto>();
        public string Mensagem { get; set; } = string.Empty;
    }
}
