/*
 * Declares the view models for the Pessoas module and its Profissão records. PessoasViewModel
 * binds the module to Regioes.ModuloPessoaRegion and names PessoaListaView as its starting view.
 * ProfissaoListaViewModel derives from ListaEntityAdicionarAtivarDesativar over ProfissaoDto,
 * taking the active and inactive record sources by injection and naming
 * ProfissaoFichaAdicionarView as its add view. ProfissaoFichaAdicionarViewModel is the matching
 * form, editing through ProfissaoViewModel and IProfissaoModuleService.
 */
using System.Linq.Expressions;
using System.Windows.Controls;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Style;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Pessoas.ViewModels.MateriaisAro;
using Otus.Modulo.Pessoas.ViewModels.ProfissaoFichaViewModelDetalhes;
using Otus.Modulo.Pessoas.ViewModels.TiposTratamento;
using Otus.Modulo.Pessoas.Views;
using Otus.Modulo.Pessoas.Views.TiposTratamento;
using Prism.Regions;

namespace Otus.Modulo.Pessoas.ViewModels
{
    #region Fichas Main
    internal class PessoasViewModel : ModuloBase
    {
        /// <summary>
        /// typeof(PessoaListaView).Name passes the bare class name as a string, so renaming that
        /// view class changes the value the base receives.
        /// </summary>
        public PessoasViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloPessoaRegion, typeof(PessoaListaView).Name, new ResolucaoBase())
        {
        }
    }
    #endregion

    #region Módulo: Profissão
    public class ProfissaoListaViewModel : ListaEntityAdicionarAtivarDesativar<MelriRa.Application.Main.Dto.Cadastros.Profissoes.ProfissaoDto, ProfissaoViewModel, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IProfissaoModuleService, MelriRa.Infrastructure.Crosscutting.Module.Profissao>
    {
        #region Construtores
        /// <summary>
        /// Only an add view name is passed here; the TipoTratamento list passes both an add and an
        /// update view name.
        /// </summary>
        public ProfissaoListaViewModel(IWService service, Infraestrutura.Interfaces.ISessao sessao, IEntityAtivos<MelriRa.Application.Main.Dto.Cadastros.Profissoes.ProfissaoDto, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IProfissaoModuleService> ativos, IEntityInativos<MelriRa.Application.Main.Dto.Cadastros.Profissoes.ProfissaoDto, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IProfissaoModuleService> inativos) : 
            base(service, sessao, typeof(ProfissaoFichaAdicionarView).Name, ativos, inativos)
        {
        }
        #endregion
    }

    public class ProfissaoFichaAdicionarViewModel : FichaAdicionarComConfirmacao<MelriRa.Application.Main.Dto.Cadastros.Profissoes.ProfissaoDto, ProfissaoFichaViewModelDetalhes.ProfissaoViewModel, MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IProfissaoModuleService>
    {
        #region Construtores
        public ProfissaoFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
        #endregion
    }
    #endregion

}
