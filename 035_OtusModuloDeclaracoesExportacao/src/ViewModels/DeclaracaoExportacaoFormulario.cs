using MelriRa.Application.Main.Dto.Auxiliares.DeclaracoesExportacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.DeclaracoesExportacao.ViewModels
{
    /// <summary>
    /// Classe de abstração do formulário da declararção de exportação.
    /// </summary>
    public class DeclaracaoExportacaoFormulario : FormularioEntity<DeclaracaoExportacaoDto>
    {
        /// <summary>
        /// Construtor da classe <see cref="DeclaracaoExportacaoFormulario"/>.
        /// </summary>
        /// <param name="dto">Instância de <see cref="DeclaracaoExportacaoDto"/>.</param>
        public DeclaracaoExportacaoFormulario(DeclaracaoExportacaoDto dto)
            : base(dto)
        {
            // Tabs appear in the order they are added, so the main-data tab comes first.
            AdicionarProjetarAbas(new DeclaracaoExportacaoAbaViewModel(new DeclaracaoExportacaoViewModel(dto)));
            // This tab gets only the invoice collection, not the whole declaration; its
            // AtualizarDto writes the collection back into the declaration dto.
            AdicionarProjetarAbas(new DeclaracaoExportacaoMovimentacoesAbaViewModel(new DeclaracaoExportacaoMovimentacoesViewModel(dto.NotasFiscaisEletronicasSaidaExportacao)));
        }
    }
}
