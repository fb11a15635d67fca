/*
 * Lists every report that can be generated automatically in the modules available to the session,
 * with the template names each one has. The resolver fills the module list through its callback,
 * and the templates are fetched once before the loop. Each item carries the report type's full
 * name and the module description, the same values GeracaoAutomaticaRelatoriosService uses to
 * build selection keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Relatorios.ViewModels;
using MelriRa.Application.Main.Dto.Auxiliares.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.Relatorios.Services {
	public class RelatorioCatalogoService: IRelatorioCatalogoService {
		private readonly IWService _service;
		private readonly ISessaoService _sessaoService;

		public RelatorioCatalogoService(IWService service, ISessaoService sessaoService) {
			_service = service;
			_sessaoService = sessaoService;
		}

		public IEnumerable<RelatorioCatalogoItem> ObterRelatorios() {
			var lista = new List<RelatorioCatalogoItem>();
			var modulosDisponiveis = new List<ItemModulo>();
			// The resolver appends each available module through modulosDisponiveis.Add, so
			// Popular must run before the loop reads the list.
			var resolver = new ItemModuloDisponibilidadeResolver(_sessaoService, _service, modulosDisponiveis.Add);
			resolver.Popular();
			var templates = ObterTemplates();

			foreach (var itemModulo in modulosDisponiveis) {
				// An error in one module is swallowed, dropping that module's remaining reports
				// without affecting the others.
				try {
					var modulo = itemModulo.Modulo;
					var moduloDescricaoDetalhada = string.IsNullOrWhiteSpace(modulo.DescricaoDetalhada) ? modulo.Descricao : modulo.DescricaoDetalhada;

					foreach (var relatorio in itemModulo.Relatorios.Itens) {
						if (relatorio is IRelatorioGeracaoAutomatica) {
							var templatesDoRelatorio = TemplateParametros.ObterDoRelatorio(templates, modulo.Descricao, relatorio).Select(t => t.Nome).ToList();
							lista.Add(new RelatorioCatalogoItem(((IViewModelImprimir)relatorio).TituloRelatorio, relatorio.GetType().FullName, modulo.Descricao, moduloDescricaoDetalhada, templatesDoRelatorio));
						}
					}
				} catch (Exception) {
				}
			}

			// The list is sorted by the displayed module description, then by report title.
			return lista.OrderBy(x => x.ModuloDescricaoDetalhada).ThenBy(x => x.Titulo).ToList();
		}

		private List<RelatorioParametroTemplateDto> ObterTemplates() {
			try {
				// If fetching the templates fails, an empty list is returned, so reports are still
				// listed, just without template names.
				return _service.Canal<IRelatorioModuleService, Task<IEnumerable<RelatorioParametroTemplateDto>>>(a => a.ObterTemplatesParametros()).Result.ToListEmptyWhenNull();
			} catch (Exception) {
				return new List<RelatorioParametroTemplateDto>();
			}
		}
	}
}
