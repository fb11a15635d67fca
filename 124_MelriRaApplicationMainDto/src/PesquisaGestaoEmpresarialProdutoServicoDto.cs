/*
 * Adds an int product/service type and an active/inactive filter to InformacaoBaseDto, neither of
 * which is checked.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto {
    public class PesquisaGestaoEmpresarialProdutoServicoDto : InformacaoBaseDto {
        public int TipoProdutoServico { get; set; }
        public FiltroAtivoInativo FiltroAtivoInativo { get; set; }
    }
}
