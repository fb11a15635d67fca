/*
 * Backs the contract-printing tab. The user chooses typed text (key 0) or an uploaded document
 * template (key 1), edits the contract text, and can attach, view or remove one template file.
 * ProjectedAsViewModel loads state from the DTO, including a default observation text for new
 * contracts, and lists any stored template by its friendly name. A picked file's bytes stay in
 * memory as Base64 until AtualizarDto writes them back. Viewing fetches the stored template from
 * the service when nothing is pending.
 */
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GestaoContratos.Function;
using Otus.Modulo.GestaoContratos.Wcf;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class ImpressaoContratoViewModel : ViewModelDtoBase<GestaoContratoDto>
    {
        /// <summary>
        /// Base64 of a template picked in this session, or null when none is pending. While null,
        /// viewing falls back to the server and AtualizarDto sends no file.
        /// </summary>
        private string _arquivoModeloBase64;
        /// <summary>
        /// Set when the user removes the template and cleared by a new pick or a reprojection.
        /// AtualizarDto passes it on and, when no upload is pending, blanks the stored name, path
        /// and date.
        /// </summary>
        private bool _removerModelo;
        /// <summary>
        /// Keys match Dto.TipoImpressaoContrato, and key 1 switches the tab into file mode.
        /// </summary>
        public List<KeyValuePair<int, string>> TiposImpressao { get; } = new List<KeyValuePair<int, string>>
        {
            new KeyValuePair<int, string>(0, "Texto digitado"),
            new KeyValuePair<int, string>(1, "Arquivo de contrato")
        };

        public ImpressaoContratoViewModel(GestaoContratoDto dto) : base(dto)
        {
            // Enables observation search from whether DadosSistema.PodeExecutarFuncao accepts
            // these three profile types.
            PodePesquisarObservacao = DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
            Modelos = new Lista<ArquivoViewModel>();

            SelecionarArquivoModeloCommand = new DelegateCommand(SelecionarArquivoModelo);
            RemoverModeloCommand = new DelegateCommand<ArquivoViewModel>(RemoverModelo);
            VisualizarModeloCommand = new DelegateCommand<ArquivoViewModel>(VisualizarModelo);

            // Each execution flips the field-list panel between open and closed.
            AbrirCamposCommand = new DelegateCommand(() => { CamposAbertos = !CamposAbertos; });
        }

        public bool PodePesquisarObservacao
        {
            get { return GetProperty(() => PodePesquisarObservacao); }
            set { SetProperty(() => PodePesquisarObservacao, value); }
        }

        public KeyValuePair<int, string> TipoImpressaoSelecionado
        {
            get { return GetProperty(() => TipoImpressaoSelecionado); }
            set
            {
                // The callback keeps the two mode flags opposite each other and writes the key
                // into the DTO at once, so the DTO holds the mode before AtualizarDto runs.
                SetProperty(() => TipoImpressaoSelecionado, value, () =>
                {
                    IsModoArquivo = value.Key == 1;
                    IsModoTexto = !IsModoArquivo;
                    Dto.TipoImpressaoContrato = value.Key;
                });
            }
        }

        public bool IsModoTexto
        {
            get { return GetProperty(() => IsModoTexto); }
            set { SetProperty(() => IsModoTexto, value); }
        }

        public bool IsModoArquivo
        {
            get { return GetProperty(() => IsModoArquivo); }
            set { SetProperty(() => IsModoArquivo, value); }
        }

        public string NomeArquivoModelo
        {
            get { return GetProperty(() => NomeArquivoModelo); }
            set { SetProperty(() => NomeArquivoModelo, value); }
        }

        public Lista<ArquivoViewModel> Modelos
        {
            get { return GetProperty(() => Modelos); }
            set { SetProperty(() => Modelos, value); }
        }

        public bool CamposAbertos
        {
            get { return GetProperty(() => CamposAbertos); }
            set { SetProperty(() => CamposAbertos, value); }
        }

        public IReadOnlyList<CampoContrato> CamposDisponiveis => CamposContrato.CamposParaExibir;

        public CampoContrato CampoSelecionado
        {
            get { return GetProperty(() => CampoSelecionado); }
            // Picking a field copies its TextoCopia to the clipboard. A null selection copies
            // nothing.
            set { SetProperty(() => CampoSelecionado, value, () => { if (value != null) CopiarChave(value.TextoCopia); }); }
        }

        /// <summary>
        /// A new parameter is built on every read. Its callback appends the chosen observations'
        /// Conteudo to the contract text, joined by single spaces.
        /// </summary>
        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoCommandParameter
            => new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView", observacao =>
            {
                // Trailing whitespace is trimmed and one space added, so existing and appended
                // text are separated by exactly one space. For example, "abc  " plus observations
                // "x" and "y" gives "abc " and then "abc x y".
                if (!string.IsNullOrEmpty(DadosContrato))
                    DadosContrato = DadosContrato.TrimEnd() + " ";
                DadosContrato += string.Join(" ", observacao.Select(x => x.Conteudo));
            }, true);

        public string DadosContrato
        {
            get { return GetProperty(() => DadosContrato); }
            // The callback also copies the text into Dto.DadosContrato, so the DTO tracks edits
            // immediately.
            set { SetProperty(() => DadosContrato, value, () => Dto.DadosContrato = DadosContrato); }
        }

        public bool ImprimirPagamentoContrato
        {
            get { return GetProperty(() => ImprimirPagamentoContrato); }
            set { SetProperty(() => ImprimirPagamentoContrato, value); }
        }

        public void SelecionarArquivoModelo()
        {
            var ofd = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione o modelo de contrato",
                Filter = "Documentos (*.docx;*.doc;*.odt)|*.docx;*.doc;*.odt"
            };

            // Cancelling the dialog leaves the current template and pending state untouched.
            if (ofd.ShowDialog() != DialogResult.OK)
                return;

            // The extension is checked again, case-insensitively, on top of the dialog filter. A
            // name with no extension gives an empty string and is rejected.
            var extensao = Path.GetExtension(ofd.FileName)?.ToLowerInvariant();
            if (extensao != ".docx" && extensao != ".doc" && extensao != ".odt")
            {
                DialogoFactory.MostrarDialogoConfirma("Selecione um arquivo .docx, .doc ou .odt.", false);
                return;
            }

            // The whole file is read into memory and kept as Base64 until AtualizarDto sends it.
            var bytes = File.ReadAllBytes(ofd.FileName);
            _arquivoModeloBase64 = Convert.ToBase64String(bytes);
            // A new pick cancels any pending removal.
            _removerModelo = false;
            NomeArquivoModelo = ofd.SafeFileName;

            // The list is cleared before adding, so only one template is listed at a time.
            Modelos.Limpar();
            Modelos.Adicionar(new ArquivoViewModel(_arquivoModeloBase64, ofd.FileName, ofd.SafeFileName, HelperDate.FormatarData(DateTime.Now, FormatoData.ddMMyyyy)));
        }

        private void RemoverModelo(ArquivoViewModel arquivo)
        {
            // Drops the pending upload and flags removal. AtualizarDto then blanks the stored
            // name, path and date instead of sending a file.
            Modelos.Remover(arquivo);
            _arquivoModeloBase64 = null;
            NomeArquivoModelo = string.Empty;
            _removerModelo = true;
        }

        private void VisualizarModelo(ArquivoViewModel arquivo)
        {
            if (arquivo == null)
                return;

            try
            {
                // Prefers the template picked in this session; otherwise it downloads the stored
                // one. If neither yields content, a "not found" message is shown.
                var base64 = !HelperString.IsNullOrEmpty(_arquivoModeloBase64) ? _arquivoModeloBase64 : ObterModeloBase64DoServidor();
                if (HelperString.IsNullOrEmpty(base64))
                {
                    DialogoFactory.MostrarDialogoConfirma("Modelo de contrato não encontrado.", false);
                    return;
                }

                // The file is written to a Temp folder beside the executable, created on demand,
                // overwriting any file of the same name. The shell then opens it with its default
                // program.
                var caminho = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Temp");
                if (!Directory.Exists(caminho))
                    Directory.CreateDirectory(caminho);

                var local = Path.Combine(caminho, arquivo.NomeArquivo);
                File.WriteAllBytes(local, Convert.FromBase64String(base64));
                Process.Start(local);
            }
            catch (Exception e)
            {
                // Any failure while fetching, writing or opening is reported through
                // ShowLastException instead of propagating.
                e.ShowLastException();
            }
        }

        private string ObterModeloBase64DoServidor()
        {
            // A contract without an Id has nothing stored on the server, so the result is empty.
            if (HelperString.IsNullOrEmpty(Dto.Id))
                return string.Empty;

            // Waits on the service task with .Result. A null or zero-length reply becomes an empty
            // string.
            var retorno = DadosSistema.GetService().Canal<IGestaoContratoModuleService, Task<byte[]>>(service => service.ObterModeloContrato(Dto.Id))
                .Result;

            return retorno != null && retorno.Length > 0 ? Convert.ToBase64String(retorno) : string.Empty;
        }

        private void CopiarChave(string chave)
        {
            if (HelperString.IsNullOrEmpty(chave))
                return;

            try
            {
                // SetText is tried first and SetDataObject is the fallback. If both throw, the
                // copy is skipped.
                System.Windows.Clipboard.SetText(chave);
            }
            catch (Exception)
            {
                try
                {
                    System.Windows.Clipboard.SetDataObject(chave);
                }
                catch (Exception)
                {
                    // Ignora falhas de cópia para ambientes com área de transferência restrita.
                }
            }
        }

        public override void ProjectedAsViewModel()
        {
            // A default observation is loaded only for a transient contract with no text and a
            // configured reference. In every other case the DTO's own text is used. Both paths
            // assign DadosContrato, which writes back to the DTO.
            if (string.IsNullOrEmpty(Dto.DadosContrato) && Dto.IsTransient() &&
                !string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Financeiro.ObservacaoContratoPadrao.Referencia))
                DadosContrato = ObterObservacaoPadrao(DadosSistema.ConfiguracaoDto.Financeiro.ObservacaoContratoPadrao.Referencia);
            else
                DadosContrato = Dto.DadosContrato;

            ImprimirPagamentoContrato = Dto.ImprimirPagamentoContrato;
            // If no entry matches, FirstOrDefault yields the default pair (0, null), which is not
            // the listed "Texto digitado" entry.
            TipoImpressaoSelecionado = TiposImpressao.FirstOrDefault(x => x.Key == Dto.TipoImpressaoContrato);
            // Pending upload and removal are reset, so each projection starts from what the DTO
            // holds.
            _removerModelo = false;
            _arquivoModeloBase64 = null;
            Modelos.Limpar();
            NomeArquivoModelo = ObterNomeAmigavel(Dto.NomeArquivoModeloContrato);
            if (!HelperString.IsNullOrEmpty(NomeArquivoModelo))
            {
                // DateTime.MinValue means no date and is shown as empty.
                var dataModelo = Dto.DataModeloContrato == DateTime.MinValue ? string.Empty : HelperDate.FormatarData(Dto.DataModeloContrato, FormatoData.ddMMyyyy);
                // The stored template is listed with a null Base64, so viewing it goes to the
                // server.
                Modelos.Adicionar(new ArquivoViewModel(null, NomeArquivoModelo, NomeArquivoModelo, dataModelo));
            }
        }

        private string ObterNomeAmigavel(string nomeArmazenado)
        {
            if (HelperString.IsNullOrEmpty(nomeArmazenado))
                return string.Empty;

            // A leading "<Id>-" is stripped for display. For example, Id "42" and "42-modelo.docx"
            // give "modelo.docx". Names without the prefix are returned as is.
            var prefixo = $"{Dto.Id}-";
            return nomeArmazenado.StartsWith(prefixo) ? nomeArmazenado.Substring(prefixo.Length) : nomeArmazenado;
        }

        public string ObterObservacaoPadrao(string referencia)
        {
            var observacaoDto = DadosSistema.GetService().Canal<IObservacaoDadoAdicionalModuleService, ObservacaoDadoAdicionalDto>(x => x.ObterObservacao(referencia));

            return observacaoDto.Conteudo;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // DTOs of any other type are left unchanged and the base update is skipped.
            if (!(dto is GestaoContratoDto contratoDto))
                return;

            contratoDto.DadosContrato = DadosContrato;
            contratoDto.ImprimirPagamentoContrato = ImprimirPagamentoContrato;
            contratoDto.TipoImpressaoContrato = TipoImpressaoSelecionado.Key;
            contratoDto.RemoverModeloContrato = _removerModelo;

            // A pending upload wins: its Base64, the displayed file name and the current time are
            // sent. Only when nothing is pending does a removal clear name, path and date.
            if (!HelperString.IsNullOrEmpty(_arquivoModeloBase64))
            {
                contratoDto.ArquivoModeloContratoBase64 = _arquivoModeloBase64;
                contratoDto.NomeArquivoModeloContrato = NomeArquivoModelo;
                contratoDto.DataModeloContrato = DateTime.Now;
            }
            else if (_removerModelo)
            {
                contratoDto.NomeArquivoModeloContrato = string.Empty;
                contratoDto.CaminhoModeloContrato = string.Empty;
                contratoDto.DataModeloContrato = DateTime.MinValue;
            }

            base.AtualizarDto(ref contratoDto);
        }

        public ICommand SelecionarArquivoModeloCommand { get; set; }
        public ICommand RemoverModeloCommand { get; set; }
        public ICommand VisualizarModeloCommand { get; set; }
        public ICommand AbrirCamposCommand { get; set; }
    }
}
