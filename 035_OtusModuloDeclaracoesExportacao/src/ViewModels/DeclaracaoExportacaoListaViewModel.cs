using MelriRa.Application.Main.Dto.Auxiliares.DeclaracoesExportacao;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.DeclaracoesExportacao.Views;

namespace Otus.Modulo.DeclaracoesExportacao.ViewModels
{
    /// <summary>
    /// Classe de abstração da lista da declaração de exportação.
    /// </summary>
    public class DeclaracaoExportacaoListaViewModel 
        : ListaReferencia<DeclaracaoExportacaoDto, DeclaracaoExportacaoViewModel, IDeclaracaoExportacaoModuleService, DeclaracaoExportacao>
    {
        /// <summary>
        /// Construtor da classe <see cref="DeclaracaoExportacaoListaViewModel"/>.
        /// </summary>
        /// <param name="sessao">Instância de <see cref="ISessao"/>.</param>
        /// <param name="service">Instância de <see cref="IWService"/>.</param>
        /// <param name="ativos">Instância de <see cref="IEntityAtivos{TEntity,TModuleService}"/>.</param>
        /// <param name="inativos">Instância de <see cref="IEntityInativos{TEntity,TModuleService}"/>.</param>
        public DeclaracaoExportacaoListaViewModel(ISessao sessao, IWService service, IEntityAtivos<DeclaracaoExportacaoDto, IDeclaracaoExportacaoModuleService> ativos,
            IEntityInativos<DeclaracaoExportacaoDto, IDeclaracaoExportacaoModuleService> inativos)
            : base(sessao, typeof(DeclaracaoExportacaoFichaAdicionarView).Name, typeof(DeclaracaoExportacaoFichaAtualizarView).Name, service, ativos, inativos)
        {
        }
    }
}
