/*
 * Backs the label-generation screen, which offers the label brand and department as enum-based
 * lists, a price table, an output folder and an EAN-only flag. ProjectedAsViewModel seeds these
 * from the saved client configuration. AtualizarDto copies them into the DTO and writes them back
 * to that configuration, so the next opening starts from the last choices. CriarFormulario wraps
 * the DTO in a form whose tab gets its own instance of this class.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GeradorArquivosEtiquetas.ViewModels
{
    public class GeradorArquivoEtiquetasViewModel : ViewModelDtoBase<GeradorArquivoEtiquetasDto>, IViewModelPrincipal
    {
        #region Atributos

        readonly IConfiguracaoClientService _configuracaoClientService;

        #endregion

        #region Construtores

        /// <summary>
        /// Leaves the configuration service and both commands unset; only the two-argument
        /// constructor wires them.
        /// </summary>
        public GeradorArquivoEtiquetasViewModel() { }

        public GeradorArquivoEtiquetasViewModel(GeradorArquivoEtiquetasDto dto, IConfiguracaoClientService configuracaoClientService)
            : base(dto)
        {
            _configuracaoClientService = configuracaoClientService;
            PesquisarDiretorioCommand = new DelegateCommand<string>(PesquisarDiretorio);
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco);
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Opens the folder picker only when the command parameter is non-blank. With a null or
        /// whitespace parameter, the current folder is kept.
        /// </summary>
        void PesquisarDiretorio(string diretorio)
        {
            if (!String.IsNullOrWhiteSpace(diretorio))
                Diretorio = SelecionarDiretorio().ToString();
        }

        /// <summary>
        /// Shows the folder dialog modally and returns SelectedPath, whichever button closed it.
        /// </summary>
        object SelecionarDiretorio()
        {
            var folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.ShowDialog();
            return folderBrowserDialog.SelectedPath;
        }

        /// <summary>
        /// Uses the TabelaPrecoDtoNull placeholder rather than null, matching what AtualizarDto
        /// stores when no table is set.
        /// </summary>
        void RemoverTabelaPreco() => TabelaPreco = new TabelaPrecoDtoNull();
        #endregion

        #region Propriedades

        /// <summary>
        /// Built anew on each read. It names the price table list view and the callback that stores
        /// the user's pick in TabelaPreco.
        /// </summary>
        public SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter => new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView", CallbackSelecaoTabelaPrecoCommandParameter, true);

        void CallbackSelecaoTabelaPrecoCommandParameter(TabelaPrecoDto tabelaPreco) => TabelaPreco = tabelaPreco;

        public Lista<KeyValuePair<string, EtiquetaEletronica>> Etiquetas
        {
            get => GetProperty(() => Etiquetas);
            set => SetProperty(() => Etiquetas, value);
        }

        public Lista<KeyValuePair<string, Departamento>> Departamentos
        {
            get => GetProperty(() => Departamentos);
            set => SetProperty(() => Departamentos, value);
        }

        public TabelaPrecoDto TabelaPreco
        {
            get => GetProperty(() => TabelaPreco);
            set => SetProperty(() => TabelaPreco, value);
        }

        [Required(ErrorMessage = "O 'Diretório' é obrigatório")]
        public string Diretorio
        {
            get => GetProperty(() => Diretorio);
            set => SetProperty(() => Diretorio, value);
        }

        public bool
            SomenteComEan
        {
            get => GetProperty(() => SomenteComEan);
            set => SetProperty(() => SomenteComEan, value);
        }

        public DelegateCommand<string> PesquisarDiretorioCommand { get; set; }
        public ICommand RemoverTabelaPrecoCommand { get; set; }
        #endregion

        #region IViewModelDtoBase

        /// <summary>
        /// Loads the saved configuration once and uses it for every default. Each list is filled
        /// from its enum's name/value pairs. It is then positioned on the item whose value,
        /// compared as int, matches the stored one. For example, a stored department of 3 selects
        /// the Departamento member whose numeric value is 3.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            ConfiguracaoClient configuracaoClient = _configuracaoClientService.ObterConfiguracao();

            Etiquetas = new Lista<KeyValuePair<string, EtiquetaEletronica>>();
            Etiquetas.Adicionar(HelperEnum.ObterParDeValores<EtiquetaEletronica>());
            Etiquetas.Posicionar(a => (int)a.Value == (int)configuracaoClient.EtiquetaEletronicaArquivoEtiquetas);

            Departamentos = new Lista<KeyValuePair<string, Departamento>>();
            Departamentos.Adicionar(HelperEnum.ObterParDeValores<Departamento>());
            Departamentos.Posicionar(a => (int)a.Value == (int)configuracaoClient.DepartamentoArquivoEtiquetas);

            Diretorio = configuracaoClient.DiretorioGeradorArquivoEtiquetas;
            SomenteComEan = configuracaoClient.GerarSomenteProdutosComEanEtiquetas;

            // The price table is looked up only when a reference is stored. The lookup waits on
            // the task's Result. The reply is kept only if it is neither null nor the
            // TabelaPrecoDtoNull placeholder; otherwise TabelaPreco keeps its current value.
            if (!String.IsNullOrEmpty(configuracaoClient.TabelaPrecoEtiquetasReferencia))
            {
                var tabelaPreco = DadosSistema.GetService().Canal<ITabelaPrecoModuleService, System.Threading.Tasks.Task<TabelaPrecoDto>>(s => s.ObterAtivaPorReferencia(configuracaoClient.TabelaPrecoEtiquetasReferencia)).Result;
                if (HelperObject.IsNotNull(tabelaPreco) && !HelperObject.Is<TabelaPrecoDtoNull>(tabelaPreco))
                    TabelaPreco = tabelaPreco;
            }
        }

        /// <summary>
        /// Ignores a dto that is not a GeradorArquivoEtiquetasDto, in which case neither the DTO
        /// nor the configuration changes. Otherwise the DTO gets the selected brand, department,
        /// price table (the placeholder when null) and EAN flag. The same choices are saved to the
        /// client configuration before the base update runs on the typed reference.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var geradorArquivoEtiquetasDto = dto as GeradorArquivoEtiquetasDto;

            if (HelperObject.IsNull(geradorArquivoEtiquetasDto))
                return;

            geradorArquivoEtiquetasDto.Marca = Etiquetas.ItemSelecionado.Value;
            geradorArquivoEtiquetasDto.Departamento = Departamentos.ItemSelecionado.Value;
            geradorArquivoEtiquetasDto.TabelaPreco = TabelaPreco ?? new TabelaPrecoDtoNull();
            geradorArquivoEtiquetasDto.SomenteComEan = SomenteComEan;

            var configuracao = _configuracaoClientService.ObterConfiguracao();
            configuracao.SetarDiretorioGeradorArquivoEtiquetas(Diretorio);
            configuracao.SetarEtiquetaEletronicaArquivoEtiquetas(Etiquetas.ItemSelecionado.Value);
            configuracao.SetarDepartamentoArquivoEtiquetas(Departamentos.ItemSelecionado.Value);
            configuracao.SetarGerarSomenteProdutosComEanEtiquetas(SomenteComEan);
            // The table's Id is saved as the reference that ProjectedAsViewModel later passes to
            // ObterAtivaPorReferencia. With no table, both the reference and the description are
            // saved as null.
            configuracao.SetarTabelaPrecoEtiquetasReferencia(TabelaPreco?.Id);
            configuracao.SetarTabelaPrecoEtiquetasDescricao(TabelaPreco?.Descricao);
            _configuracaoClientService.Salvar(configuracao);

            base.AtualizarDto(ref geradorArquivoEtiquetasDto);
        }

        #endregion

        #region Implementação de Interfaces

        #region IViewModelTitulo


        public string ToTituloLista() => String.Empty;

        #endregion

        #region IViewModelPrincipal

        public IFormulario CriarFormulario() => new GeradorArquivoEtiquetasFormulario(Dto, _configuracaoClientService);

        #endregion

        #region IViewTitulo

        public string ToTituloFicha() => "Geração de arquivo para etiquetas eletrônicas";

        #endregion

        #endregion

        /// <summary>
        /// Asks DadosSistema.PodeExecutarFuncao about the Gerencial, Administrador and
        /// AdministradorIndustria system types; it is evaluated on every read.
        /// </summary>
        public bool MostrarTabelaPreco => DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Gerencial), typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador), typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria));
    }
}
