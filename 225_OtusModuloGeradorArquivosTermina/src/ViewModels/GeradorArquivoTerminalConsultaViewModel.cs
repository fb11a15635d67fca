/*
 * Drives the form that picks an output folder, a consultation terminal type and an optional price
 * table for terminal file generation. ProjectedAsViewModel reads the client configuration, fills
 * the terminal list from the TerminalConsulta enum, and restores the saved folder, terminal and
 * price table. AtualizarDto copies the chosen terminal and table into the DTO and saves all three
 * choices back to the configuration. TerminaisConsulta is only created in ProjectedAsViewModel, so
 * that method must run before AtualizarDto reads the selected item.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using DelegateCommand = DevExpress.Mvvm.DelegateCommand;

namespace Otus.Modulo.GeradorArquivosTerminalConsulta.ViewModels
{
    public class GeradorArquivoTerminalConsultaViewModel : ViewModelDtoBase<GeradorArquivoTerminalConsultaDto>, IViewModelPrincipal, IViewModelTitulo, IViewModelDtoBase, IViewModelBase
    {
        /// <summary>
        /// Set only by the two-argument constructor; the parameterless one leaves this field and
        /// both commands unset.
        /// </summary>
        private readonly IConfiguracaoClientService _configuracaoClientService;

        public GeradorArquivoTerminalConsultaViewModel()
        {

        }

        public GeradorArquivoTerminalConsultaViewModel(GeradorArquivoTerminalConsultaDto dto,
                                     IConfiguracaoClientService configuracaoClientService)
            : base(dto)
        {
            _configuracaoClientService = configuracaoClientService;
            PesquisarDiretorioCommand = new DelegateCommand<string>(PesquisarDiretorio);
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco);
        }

        /// <summary>
        /// The argument only decides whether the folder dialog opens; a null, empty or whitespace
        /// value opens nothing, and the value itself is never stored.
        /// </summary>
        private void PesquisarDiretorio(string diretorio)
        {
            if (!string.IsNullOrWhiteSpace(diretorio))
                Diretorio = SelecionarDiretorio().ToString();
        }

        /// <summary>
        /// Returns the dialog's SelectedPath without checking which button closed it.
        /// </summary>
        private object SelecionarDiretorio()
        {
            var folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.ShowDialog();
            return folderBrowserDialog.SelectedPath;
        }

        private void RemoverTabelaPreco()
        {
            // A null-object table replaces the selection, so readers of TabelaPreco still get a
            // TabelaPrecoDto instance.
            TabelaPreco = new TabelaPrecoDtoNull();
        }

        public SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter
        {
            get
            {
                // A fresh parameter is built on every read, naming the list view to open and the
                // callback that stores the chosen table.
                return new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView", CallbackSelecaoTabelaPrecoCommandParameter, true);
            }
        }

        private void CallbackSelecaoTabelaPrecoCommandParameter(TabelaPrecoDto tabelaPreco)
        {
            TabelaPreco = tabelaPreco;
        }

        public Lista<KeyValuePair<string, TerminalConsulta>> TerminaisConsulta
        {
            get { return GetProperty(() => TerminaisConsulta); }
            set { SetProperty(() => TerminaisConsulta, value); }
        }

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set { SetProperty(() => TabelaPreco, value); }
        }

        [Required(ErrorMessage = "O 'Diretório' é obrigatório")]
        public string Diretorio
        {
            get { return GetProperty(() => Diretorio); }
            set { SetProperty(() => Diretorio, value); }
        }

        public DelegateCommand<string> PesquisarDiretorioCommand { get; set; }
        public ICommand RemoverTabelaPrecoCommand { get; set; }

        public override void ProjectedAsViewModel()
        {

            // One configuration snapshot supplies the saved folder, terminal and table reference
            // below.
            var configuracaoClient = _configuracaoClientService.ObterConfiguracao();

            TerminaisConsulta = new Lista<KeyValuePair<string, TerminalConsulta>>();
            TerminaisConsulta.Adicionar(HelperEnum.ObterParDeValores<TerminalConsulta>());
            // The list is positioned on TerminalConsuta first, and the saved terminal is applied
            // afterwards.
            TerminaisConsulta.Posicionar(a => (int) a.Value == (int) TerminalConsulta.TerminalConsuta);
            Diretorio = configuracaoClient.DiretorioGeradorArquivoTerminalConsulta;
            TerminaisConsulta.Posicionar(a => (int)a.Value == (int)configuracaoClient.TerminalConsultaArquivoTerminalConsulta);
            if (!string.IsNullOrEmpty(configuracaoClient.TabelaPrecoTerminalConsultaReferencia))
            {
                // Blocks on the task's Result to fetch the active table that matches the saved
                // reference.
                var tabelaPreco = Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<ITabelaPrecoModuleService, Task<TabelaPrecoDto>>(s => s.ObterAtivaPorReferencia(configuracaoClient.TabelaPrecoTerminalConsultaReferencia)).Result;
                // A null or null-object result leaves TabelaPreco unchanged.
                if (HelperObject.IsNotNull(tabelaPreco) && !HelperObject.Is<TabelaPrecoDtoNull>(tabelaPreco))
                {
                    TabelaPreco = tabelaPreco;
                }
            }

        }

        /// <summary>
        /// Casts to the concrete DTO type and returns silently when the cast fails.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var geradorArquivoTerminalConsultaDto = dto as GeradorArquivoTerminalConsultaDto;
            if (HelperObject.IsNull(geradorArquivoTerminalConsultaDto))
                return;

            geradorArquivoTerminalConsultaDto.Marca = TerminaisConsulta.ItemSelecionado.Value;
            // A missing table is stored as TabelaPrecoDtoNull rather than null.
            geradorArquivoTerminalConsultaDto.TabelaPreco = TabelaPreco ?? new TabelaPrecoDtoNull();

            // The configuration is saved here, before the base update runs, so the choices persist
            // even if that update fails.
            var configuracaoClient = _configuracaoClientService.ObterConfiguracao();
            configuracaoClient.SetarDiretorioGeradorArquivoTerminalConsulta(Diretorio);
            configuracaoClient.SetarTerminalConsultaArquivoTerminalConsulta(TerminaisConsulta.ItemSelecionado.Value);
            // The table Id is saved as the reference that ProjectedAsViewModel later passes to
            // ObterAtivaPorReferencia; a null TabelaPreco saves null.
            configuracaoClient.SetarTabelaPrecoTerminalConsultaReferencia(TabelaPreco?.Id);
            configuracaoClient.SetarTabelaPrecoTerminalConsultaDescricao(TabelaPreco?.Descricao);
            _configuracaoClientService.Salvar(configuracaoClient);

            // The base class receives the DTO that was just filled in.
            base.AtualizarDto(ref geradorArquivoTerminalConsultaDto);
        }

        #region Implementacao de interfaces

        public string ToTituloLista()
        {
            // An empty string is returned, so no list title is supplied.
            return string.Empty;
        }

        public IFormulario CriarFormulario()
        {
            // The form shares this view model's DTO and configuration service.
            return new GeradorArquivoTerminalConsultaFormulario(Dto, _configuracaoClientService);
        }

        public string ToTituloFicha()
        {
            return "Geração de arquivo para terminais de consulta";
        }

        #endregion

        public bool MostrarTabelaPreco
        {
            // Evaluated on each read; true only when DadosSistema allows the function for
            // Gerencial, Administrador or AdministradorIndustria.
            get { return DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)); }
        }
    }

}
