/*
 * Message object carrying a single PessoaDto, set at construction and still replaceable through
 * its public setter.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Movimentacoes.Events
{
    public class AlterouPessoaEvent
    {
        public AlterouPessoaEvent(PessoaDto pessoaDto)
        {
            PessoaDto = pessoaDto;
        }

        public PessoaDto PessoaDto { get; set; }
    }
}
