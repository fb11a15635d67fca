/*
 * Builds the tabbed editing form for one label configuration. The configuration view model is
 * created first because both the field list and the preview read the data source it selects.
 * Existing fields get that source's field choices, and the preview gets its sample data. Five tabs
 * are added, in order: main data, page, label, fields and preview. Selecting the preview tab runs
 * the preview again.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Etiquetas.ViewModels {
    public class EtiquetaConfiguracaoFormulario : FormularioEntity<EtiquetaConfiguracaoDto> {
        public EtiquetaConfiguracaoFormulario(EtiquetaConfiguracaoDto dto) : base(dto) {
            var configuracao = new EtiquetaConfiguracaoViewModel(Dto);
            var pagina = new PaginaViewModel(Dto.Pagina);
            var etiqueta = new EtiquetaViewModel(Dto.Etiqueta);
            var campos = new CampoViewModel(
                Dto.Campos.Select(
                    x => new CampoEtiquetaViewModel(x, configuracao.OrigemComboBox.ItemSelecionado.Campos.Itens))
                    .ToList(),
                configuracao);
            var preVisulizacaoViewModel = new
                PreVisualizacaoViewModel(new PreVisualizacao(pagina, etiqueta, campos),
                configuracao.OrigemComboBox.ItemSelecionado.DataExemplo.Itens);

            AdicionarProjetarAbas(new EtiquetaConfiguracaoAbaViewModel(configuracao),
                new PaginaAbaViewModel(pagina), new EtiquetaAbaViewModel(etiqueta),
                new CampoAbaViewModel(campos), new PreVisualizacaoAbaViewModel(preVisulizacaoViewModel));
            AlterouAbaSelecionadaEvent += OnAlterouAbaSelecionadaEvent;
        }
        private void OnAlterouAbaSelecionadaEvent(object sender, IAbaViewModelBase abaViewModel) {
            // The preview is regenerated whenever its tab becomes the selected one, so it is built
            // from the current page, label and field values.
            HelperObject.ToDo<PreVisualizacaoAbaViewModel>(abaViewModel,
                aba => ((PreVisualizacaoViewModel) aba.ViewModel).PreVisualizar());
        }

        public override void Dispose() {
            AlterouAbaSelecionadaEvent -= OnAlterouAbaSelecionadaEvent;
            base.Dispose();
        }
    }
}
