/*
 * Lists subgroups for selection. When navigation supplies a
 * ParametroAtualizarDtoSelecionadoComProdutoServico, the selected subgroup's dto goes through the
 * service channel to AtualizarDtoComProdutoServicoAsync, and that call's result is returned.
 * Without the parameter, the base class builds the selected dto. OnParametroInformado must run
 * before ObterDtoItemSelecionado, since the stored parameter picks the path.
 */
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Prism.Regions;
using System.Threading.Tasks;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.ProdutosServicos.ViewModels.SubGrupos
{
    public class ProdutoServicoSubGrupoListaViewModel : ListaEntitySelecao<SubGrupoDto, ProdutoServicoSubGrupoViewModel, ISubGrupoModuleService, Grupo>
	{
        private readonly IWService _service;
        private ParametroAtualizarDtoSelecionadoComProdutoServico _parametroDtoSelecionado;

        public ProdutoServicoSubGrupoListaViewModel(IWService service, ISessao sessao, IEntityAtivos<SubGrupoDto, ISubGrupoModuleService> ativos)
			: base(sessao, ativos)
		{
            _service = service;
		}

	    protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
	    {
	        // The parameter is looked up by its type's simple name; "as" leaves the field null
	        // when the value has another type, which later selects the base path.
	        _parametroDtoSelecionado = navigationParameters[typeof (ParametroAtualizarDtoSelecionadoComProdutoServico).Name] as ParametroAtualizarDtoSelecionadoComProdutoServico;
            base.OnParametroInformado(sender, navigationParameters);
	    }

        protected override async Task<SubGrupoDto> ObterDtoItemSelecionado()
        {
            // A stored parameter alone decides the path; its contents are not read here.
            if (HelperObject.IsNotNull(_parametroDtoSelecionado))
                return await _service.Canal<ISubGrupoModuleService, Task<SubGrupoDto>>(service => service.AtualizarDtoComProdutoServicoAsync(Itens.ObterDtoItemSelecionado()));

            return await base.ObterDtoItemSelecionado();
        }
	}
}
