using MelriRa.Application.Main.Dto.Auxiliares.DeclaracoesExportacao;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.DeclaracoesExportacao.ViewModels
{
    /// <summary>
    /// Classe de abstração da ficha de atualizar da declaração de exportação.
    /// </summary>
    public class DeclaracaoExportacaoFichaAtualizarViewModel
        : FichaBaseAtualizar<DeclaracaoExportacaoDto, DeclaracaoExportacaoViewModel, IDeclaracaoExportacaoModuleService>
    {
        /// <summary>
        /// Construtor da classe <see cref="DeclaracaoExportacaoFichaAtualizarViewModel"/>.
        /// </summary>
        /// <param name="service">Instância do <see cref="IWService"/>.</param>
        public DeclaracaoExportacaoFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
