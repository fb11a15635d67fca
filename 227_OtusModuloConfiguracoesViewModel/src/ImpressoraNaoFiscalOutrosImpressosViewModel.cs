/*
 * Reuses the label printer picker and its restore logic unchanged, and saves the choice in a
 * different slot.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Config;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class ImpressoraNaoFiscalOutrosImpressosViewModel : ImpressoraNaoFiscalEtiquetaViewModel
    {
        public ImpressoraNaoFiscalOutrosImpressosViewModel(ConfiguracaoImpressoraNaoFiscal configuracaoImpressoraNaoFiscal)
            : base(configuracaoImpressoraNaoFiscal)
        {
        }

        /// <summary>
        /// Same cast and null handling as the base, but the choice goes to
        /// SetarImpressoraNaoFiscalOutrosImpressos.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoAtual = dto as ConfiguracaoDto;

            dtoAtual?.ConfiguracaoClient.SetarImpressoraNaoFiscalOutrosImpressos(RetornarImpressoraNaoFiscal());
        }
    }
}
