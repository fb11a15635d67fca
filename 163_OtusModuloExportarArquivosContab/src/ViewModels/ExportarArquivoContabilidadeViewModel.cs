/*
 * View models and form for exporting a file for the accountant, in which the user picks one export
 * layout and its options. The ficha view model fetches the parameters DTO from a service and
 * builds a form with one tab, whose view model holds the layout combo box. When the DTO is
 * updated, the tab copies the chosen layout's id and period into it and lets that layout write its
 * own section. The file name, period and sharing label are read back from the selected layout or
 * the DTO, and the file goes to a Fiscal folder.
 */
using System;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ExportarArquivosContabilidade.ViewModels.LeiautesArquivo;
using Otus.Modulo.ExportarArquivosContabilidade.Views;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using Prism.Regions;

namespace Otus.Modulo.ExportarArquivosContabilidade.ViewModels
{
    public class ExportarArquivoContabilidadeViewModel : ViewModelDtoBase<ParametrosArquivoContabilidadeDto>, IViewModelPrincipal, IViewModelTitulo
    {
        public ExportarArquivoContabilidadeViewModel()
        {
        }

        public ExportarArquivoContabilidadeViewModel(ParametrosArquivoContabilidadeDto dto)
            : base(dto)
        {
        }

        public LeiauteArquivoComboBoxViewModel LeiauteArquivoComboBox
        {
            get { return GetProperty(() => LeiauteArquivoComboBox); }
            set { SetProperty(() => LeiauteArquivoComboBox, value); }
        }

        /// <summary>
        /// Rebuilds the combo from the DTO and preselects the layout whose Id equals
        /// CodigoArquivoContabilidadePosicionado.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            LeiauteArquivoComboBox = new LeiauteArquivoComboBoxViewModel(Dto);
            LeiauteArquivoComboBox.Posicionar(x => x.Id.Equals(Dto.CodigoArquivoContabilidadePosicionado));
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only a ParametrosArquivoContabilidadeDto is filled; any other type returns with no
            // change.
            var parametros = dto as ParametrosArquivoContabilidadeDto;
            if (parametros == null)
            {
                return;
            }

            parametros.Id = Dto.Id;

            parametros.CodigoArquivoContabilidadePosicionado = LeiauteArquivoComboBox.ItemSelecionado.Id;
            parametros.DataInicial = LeiauteArquivoComboBox.ItemSelecionado.DataInicial;
            parametros.DataFinal = LeiauteArquivoComboBox.ItemSelecionado.DataFinal;

            // These five sections are reset to their null objects before the selected layout
            // writes its own, so that layout's section survives; swapping the two steps would turn
            // a Dominio choice back into DominioDtoNull.
            parametros.Fortes = new FortesFiscalDtoNull();
            parametros.Questor = new QuestorContabilDtoNull();
            parametros.Dominio = new DominioDtoNull();
            parametros.Efph = new EfphDtoNull();
            parametros.Siescon = new SiesconDtoNull();

            LeiauteArquivoComboBox.ItemSelecionado.AtualizarDto(ref parametros);

            base.AtualizarDto(ref parametros);
        }

        public IFormulario CriarFormulario()
        {
            return new ExportarArquivoContabilidadeFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Exportar arquivo para contabilidade";
        }

        public string ToTituloFicha()
        {
            return "Exportar arquivo para contabilidade";
        }

        /// <summary>
        /// Assumes ProjectedAsViewModel has already built the combo; each layout view model is
        /// disposed before the combo that holds them.
        /// </summary>
        public override void Dispose()
        {
            foreach (var leiauteArquivoViewModel in LeiauteArquivoComboBox.Itens)
            {
                leiauteArquivoViewModel.Dispose();
            }

            LeiauteArquivoComboBox.Dispose();
        }
    }

    public class ExportarArquivoContabilidadeAbaViewModel : AbaPrincipalViewModelBase
    {
        public ExportarArquivoContabilidadeAbaViewModel(IViewModelPrincipal viewModel)
            : base("Arquivo contabilidade", "Dados gerais", viewModel)
        {
        }
    }

    public class ExportarArquivoContabilidadeFichaViewModel : FichaBaseGeradorArquivo<
        ParametrosArquivoContabilidadeDto, 
        ExportarArquivoContabilidadeViewModel,
        IGeradorArquivoContabilidadeModuleService>
    {
        public ExportarArquivoContabilidadeFichaViewModel(IExecutarProcessoService executarProcessoService,
                                                          IWService service)
            : base(String.Empty, executarProcessoService, service)
        {
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The DTO is replaced with parameters fetched from the service before the base
            // handling runs.
            Dto = Service.Canal<IGeradorArquivoContabilidadeModuleService, ParametrosArquivoContabilidadeDto>(s => s.ObterParametrosExportarArquivoDto());
            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override void CriarFormulario()
        {
            Formulario = new ExportarArquivoContabilidadeFormulario(Dto);
        }

        /// <summary>
        /// Output goes to a Fiscal subfolder of the application base directory.
        /// </summary>
        protected override string DiretorioArquivo { get { return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal"); } }
        /// <summary>
        /// Reads the name from the selected layout of the form's selected tab, so the form must be
        /// an ExportarArquivoContabilidadeFormulario whose selected tab is this view model type.
        /// </summary>
        protected override string NomeArquivo { get { return ((Formulario as ExportarArquivoContabilidadeFormulario).ViewModelAbaSelecionada as ExportarArquivoContabilidadeViewModel).LeiauteArquivoComboBox.ItemSelecionado.NomeArquivo; } }
        protected override DateTime PeriodoInicio { get { return Dto.DataInicial; } }
        protected override DateTime PeriodoFim { get { return Dto.DataFinal; } }
        protected override string TipoArquivoCompartilhando
        {
            get
            {
                var exportarArquivos = (Formulario as ExportarArquivoContabilidadeFormulario).ViewModelAbaSelecionada as ExportarArquivoContabilidadeViewModel;
                // With the Domínio layout selected this gives "Arquivo fiscal contabilidade
                // Domínio Sistemas".
                return String.Format("Arquivo fiscal contabilidade {0}", exportarArquivos.LeiauteArquivoComboBox.ItemSelecionado.TipoArquivoWhatsApp);
            }
        }

        public override void Dispose()
        {
            ExecutarCommand = null;
            base.Dispose();
        }
    }

    public class ExportarArquivoContabilidadeFormulario : FormularioEditavel<ParametrosArquivoContabilidadeDto>
    {
        public ExportarArquivoContabilidadeFormulario(ParametrosArquivoContabilidadeDto dto)
            : base(dto)
        {
            // The form has a single tab, and its view model is given the same DTO instance as the
            // form.
            AdicionarProjetarAbas(new ExportarArquivoContabilidadeAbaViewModel(new ExportarArquivoContabilidadeViewModel(dto)));
        }
    }
}
