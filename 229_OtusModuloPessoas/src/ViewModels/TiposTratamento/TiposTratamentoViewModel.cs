/*
 * Wires the TipoTratamento module. TiposTratamentoViewModel binds it to
 * Regioes.ModuloTipoTratamentoRegion with TipoTratamentoListaView as the starting view.
 * TipoTratamentoListaViewModel derives from ListaSelecaoReferencia over TipoTratamentoDto and
 * names separate add and update views. The add and update form view models specialize
 * FichaBaseAdicionar and FichaBaseAtualizar over the same DTO, TipoTratamentoViewModel and
 * ITipoTratamentoModuleService, rather than the FichaAdicionarComConfirmacao base used for
 * MaterialAro and Profissão.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Pessoas.Views.TiposTratamento;
using Prism.Regions;

namespace Otus.Modulo.Pessoas.ViewModels.TiposTratamento
{
    public class TiposTratamentoViewModel : ModuloBase
    {
        public TiposTratamentoViewModel(IRegionManager regionManager) : base(regionManager, Regioes.ModuloTipoTratamentoRegion, typeof(TipoTratamentoListaView).Name, new ResolucaoBase())
        {
        }
    }

    public class TipoTratamentoListaViewModel : ListaSelecaoReferencia<MelriRa.Application.Main.Dto.Cadastros.TiposTratamento.TipoTratamentoDto, TipoTratamentoViewModel, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.ITipoTratamentoModuleService, MelriRa.Infrastructure.Crosscutting.Module.TipoTratamento>
    {
        #region Construtores
        /// <summary>
        /// The base takes its arguments in a different order from ProfissaoListaViewModel: sessao
        /// and both view names come before the service, followed by the active and inactive
        /// sources.
        /// </summary>
        public TipoTratamentoListaViewModel(MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service, Infraestrutura.Interfaces.ISessao sessao, IEntityAtivos<MelriRa.Application.Main.Dto.Cadastros.TiposTratamento.TipoTratamentoDto, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.ITipoTratamentoModuleService> ativos, IEntityInativos<MelriRa.Application.Main.Dto.Cadastros.TiposTratamento.TipoTratamentoDto, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.ITipoTratamentoModuleService> inativos) : base(sessao, typeof(TipoTratamentoFichaAdicionarView).Name, typeof(TipoTratamentoFichaAtualizarView).Name, service, ativos, inativos)
        { }
        #endregion

        #region Override ListaSelecaoBase
        /// <summary>
        /// Editing needs a list whose selection is valid; a null Itens yields false rather than
        /// throwing because &amp;&amp; short-circuits before SelecionadoValido is read.
        /// </summary>
        public override bool PodeEditar()
        {
            return Itens != null && Itens.SelecionadoValido;
        }
        #endregion
    }

    public class TipoTratamentoFichaAdicionarViewModel : FichaBaseAdicionar<MelriRa.Application.Main.Dto.Cadastros.TiposTratamento.TipoTratamentoDto, TipoTratamentoViewModel, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.ITipoTratamentoModuleService>
    {
        #region Construtores
        /// <summary>
        /// Adds nothing beyond forwarding the injected service to the base.
        /// </summary>
        public TipoTratamentoFichaAdicionarViewModel(MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service) : base(service)
        {
        }
        #endregion
    }

    public class TipoTratamentoFichaAtualizarViewModel : FichaBaseAtualizar<MelriRa.Application.Main.Dto.Cadastros.TiposTratamento.TipoTratamentoDto, TipoTratamentoViewModel, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.ITipoTratamentoModuleService>
    {
        #region Construtores
        /// <summary>
        /// Uses the same DTO, view model and service types as the add form, so both forms edit
        /// through TipoTratamentoViewModel.
        /// </summary>
        public TipoTratamentoFichaAtualizarViewModel(MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service) : base(service)
        {
        }
        #endregion
    }
}
