/*
 * Adds a person-type filter and an active/inactive filter to InformacaoBaseDto, both starting at
 * zero.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto {
    public class PesquisaGestaoEmpresarialPessoaDto : InformacaoBaseDto {
        public TipoPessoaCadastro TipoPessoa { get; set; }
        public FiltroAtivoInativo FiltroAtivoInativo { get; set; }
    }
}
