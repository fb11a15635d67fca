/*
 * Defines the list screen for municipal taxation records on top of ListaReferenciaAtualizar. It
 * passes the session, the service, and the active and inactive record providers straight to the
 * base. It also passes the names of the add and update views so the base can open those screens.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.TributacoesMunicipais.ViewModels
{
    public class TributacaoMunicipalListaViewModel : ListaReferenciaAtualizar<TributacaoMunicipalDto, TributacaoMunicipalViewModel, ITributacaoMunicipalModuleService, TributacaoMunicipal>
    {
        /// <summary>
        /// typeof(...).Name yields the bare class names, so renaming either view class changes the
        /// strings handed to the base.
        /// </summary>
        public TributacaoMunicipalListaViewModel(ISessao sessao, IWService service, IEntityAtivos<TributacaoMunicipalDto, ITributacaoMunicipalModuleService> ativos, IEntityInativos<TributacaoMunicipalDto, ITributacaoMunicipalModuleService> inativos)
            : base(sessao, typeof(Views.TributacaoMunicipalFichaAdicionarView).Name, typeof(Views.TributacaoMunicipalFichaAtualizarView).Name, service, ativos, inativos)
        {
        }
    }
}
