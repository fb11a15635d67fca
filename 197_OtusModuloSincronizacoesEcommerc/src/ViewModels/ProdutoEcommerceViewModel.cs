/*
 * Edits one product of an e-commerce synchronization. ProjectedAsViewModel copies the Dto into
 * bindable properties, the user edits them, and AtualizarDto writes them back before passing on to
 * the base class. Picking or clearing a price table calls the service for prices and stores the
 * result in PrecoPromocional. A digital product carries one file, read from disk and kept as
 * base64 in Arquivo. The static _digital flag links the Digital property to the static validator
 * of NomeArquivo.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    /// <summary>
    /// Besides mapping the Dto, it implements IViewModelPrincipal, supplying the list and record
    /// titles, the edit form and the selection parameters used to open other views.
    /// </summary>
    public class ProdutoEcommerceViewModel : Infraestrutura.ViewModels.ViewModelDtoBase<ProdutoSincronizacaoEcommerceDto>, IViewModelPrincipal
    {
        #region Propriedades

        public string TabelaPrecoReferencia
        {
            get { return GetProperty<string>(() => TabelaPrecoReferencia); }
            set { SetProperty(() => TabelaPrecoReferencia, value); }
        }

        public string TabelaPrecoDescricao
        {
            get { return GetProperty<string>(() => TabelaPrecoDescricao); }
            set { SetProperty(() => TabelaPrecoDescricao, value); }
        }

        public string ProdutoEmpresaDescricao
        {
            get { return GetProperty<string>(() => ProdutoEmpresaDescricao); }
            set { SetProperty(() => ProdutoEmpresaDescricao, value); }
        }

        public string ProdutoEmpresaReferencia
        {
            get { return GetProperty<string>(() => ProdutoEmpresaReferencia); }
            set { SetProperty(() => ProdutoEmpresaReferencia, value); }
        }

        public int DiasReposicao
        {
            get { return GetProperty<int>(() => DiasReposicao); }
            set { SetProperty(() => DiasReposicao, value); }
        }

        public decimal QuantidadeMaxima
        {
            get { return GetProperty<decimal>(() => QuantidadeMaxima); }
            set { SetProperty(() => QuantidadeMaxima, value); }
        }

        public decimal QuantidadeMinima
        {
            get { return GetProperty<decimal>(() => QuantidadeMinima); }
            set { SetProperty(() => QuantidadeMinima, value); }
        }

        public decimal Quantidade
        {
            get { return GetProperty<decimal>(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public bool Destaque
        {
            get { return GetProperty<bool>(() => Destaque); }
            set { SetProperty(() => Destaque, value); }
        }

        public decimal PrecoPromocional
        {
            get { return GetProperty<decimal>(() => PrecoPromocional); }
            set { SetProperty(() => PrecoPromocional, value); }
        }

        public string Descricao
        {
            get { return GetProperty<string>(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        /// <summary>
        /// The file name is required only while the product is digital; the message shown comes
        /// from this attribute, since the validator returns an empty one.
        /// </summary>
        [CustomValidation(typeof(ProdutoEcommerceViewModel), "ValidarNomeArquivo", ErrorMessage = "O 'Arquivo' é obrigatório.")]
        public string NomeArquivo
        {
            get { return GetProperty<string>(() => NomeArquivo); }
            set { SetProperty(() => NomeArquivo, value); }
        }

        /// <summary>
        /// Being static, it is shared by every instance of this view model and holds the Digital
        /// value of whichever instance set it last, because the static validator has no access to
        /// the instance.
        /// </summary>
        private static bool _digital = false;

        /// <summary>
        /// Checks _digital and the value only. With _digital true and a null or empty name it
        /// fails; with _digital false any name passes, even null.
        /// </summary>
        public static ValidationResult ValidarNomeArquivo(object value, ValidationContext context)
        {
            var nomeArquivo = value as string;

            if (_digital && string.IsNullOrEmpty(nomeArquivo))
                return new ValidationResult(string.Empty);

            return ValidationResult.Success;
        }

        public string Arquivo
        {
            get { return GetProperty<string>(() => Arquivo); }
            set { SetProperty(() => Arquivo, value); }
        }

        public bool Digital
        {
            get { return GetProperty<bool>(() => Digital); }
            set
            {
                // The callback first copies the new value into _digital so the validator sees it.
                // After DormirAsync with 100, it raises change notices for NomeArquivo, Valid and
                // Pendencies so validation runs again against the new flag.
                SetProperty(() => Digital, value,
                    () =>
                    {
                        _digital = Digital;
                        DormirAsync(100, o =>
                        {
                            RaisePropertiesChanged(() => NomeArquivo, () => Valid, () => Pendencies);
                        });
                    });
            }
        }

        /// <summary>
        /// A digital file is allowed only when the Dto has no Grades; ProjectedAsViewModel turns
        /// Digital off otherwise.
        /// </summary>
        public bool HabilitarProdutoDigital => !Dto.Grades.Any();

        /// <summary>
        /// Set to true only by RemoverArquivo, which CarregarArquivo also calls, and read back in
        /// AtualizarDto.
        /// </summary>
        public bool ExcluirArquivo { get; protected set; }

        public bool MostrarPromocao => !string.IsNullOrEmpty(Dto.PromocaoDescricao);

        public bool ExportarCsv
        {
            get { return GetProperty<bool>(() => ExportarCsv); }
            set { SetProperty(() => ExportarCsv, value); }
        }

        #endregion

        readonly IWService _service;
        readonly Action<ProdutoSincronizacaoEcommerceDto> _callback;

        /// <summary>
        /// This constructor leaves _service, _callback and the three commands null, so
        /// AtualizarPreco and the commands need the other constructor.
        /// </summary>
        public ProdutoEcommerceViewModel() { }
        public ProdutoEcommerceViewModel(ProdutoSincronizacaoEcommerceDto dto, IWService service, Action<ProdutoSincronizacaoEcommerceDto> callback)
            : base(dto)
        {

            _service = service;
            _callback = callback;

            this.RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
            this.CarregarArquivoCommand = new DelegateCommand(CarregarArquivo);
            this.RemoverArquivoCommand = new DelegateCommand(RemoverArquivo, () => !string.IsNullOrEmpty(NomeArquivo));
        }

        public override void ProjectedAsViewModel()
        {
            // Resets the shared flag before Digital is assigned below, so validation of the new
            // record does not start from another instance's state.
            _digital = false;
            ProdutoEmpresaDescricao = Dto.ProdutoEmpresaDescricao;
            ProdutoEmpresaReferencia = Dto.ProdutoEmpresaReferencia;
            Quantidade = Dto.Quantidade;
            QuantidadeMaxima = Dto.QuantidadeMaxima;
            QuantidadeMinima = Dto.QuantidadeMinima;
            Destaque = Dto.EmDestaque;
            PrecoPromocional = Dto.PrecoPromocional;
            Descricao = Dto.Descricao;
            TabelaPrecoReferencia = Dto.TabelaPrecoReferencia;
            TabelaPrecoDescricao = Dto.TabelaPrecoDescricao;
            NomeArquivo = Dto.NomeArquivo;
            Arquivo = Dto.Arquivo;
            // A product counts as digital when the Dto already has a file name.
            Digital = !string.IsNullOrEmpty(Dto.NomeArquivo);
            DiasReposicao = Dto.DiasReposicao;
            ExportarCsv = Dto.ExportarCsv;

            // Grades take precedence: even with a stored file name, a product with grades is shown
            // as not digital.
            if (!HabilitarProdutoDigital)
                Digital = false;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Any other dto type is ignored and the base update is skipped too.
            var dtoBase = dto as ProdutoSincronizacaoEcommerceDto;
            if (dtoBase == null)
                return;

            dtoBase.ProdutoEmpresaDescricao = ProdutoEmpresaDescricao;
            dtoBase.ProdutoEmpresaReferencia = ProdutoEmpresaReferencia;
            dtoBase.Quantidade = Quantidade;
            dtoBase.QuantidadeMaxima = QuantidadeMaxima;
            dtoBase.QuantidadeMinima = QuantidadeMinima;
            dtoBase.EmDestaque = Destaque;
            dtoBase.PrecoPromocional = PrecoPromocional;
            dtoBase.Descricao = Descricao.ToStringEmptyWhenNull();
            dtoBase.TabelaPrecoReferencia = TabelaPrecoReferencia;
            dtoBase.TabelaPrecoDescricao = TabelaPrecoDescricao;
            // When Digital is off, the name and content are cleared and ExcluirArquivo is forced
            // to true; for example, Digital false gives "", "" and true. When Digital is on, the
            // file is kept, and ExcluirArquivo is true only if RemoverArquivo ran.
            dtoBase.NomeArquivo = Digital ? NomeArquivo : string.Empty;
            dtoBase.Arquivo = Digital ? Arquivo : string.Empty;
            dtoBase.ExcluirArquivo = !Digital || ExcluirArquivo;
            dtoBase.DiasReposicao = DiasReposicao;
            dtoBase.ExportarCsv = ExportarCsv;

            // Called last, after every field above has been copied into dtoBase.
            base.AtualizarDto(ref dtoBase);
        }

        public IFormulario CriarFormulario()
        {
            return new ProdutoEcommerceFormulario(Dto, _callback);
        }

        public string ToTituloLista()
        {
            return "Produtos da sincronização com e-commerce";
        }

        public string ToTituloFicha()
        {
            return $"Edição - {Dto.ProdutoEmpresaDescricao}";
        }

        public ISelecaoCommandParameter EditarCommandParameter
        {
            // Opens the record view with this same instance and the callback received in the
            // constructor.
            get { return new SelecaoViewModelCommandParameter<ProdutoSincronizacaoEcommerceDto>("ProdutoEcommerceFichaView", _callback, "ProdutoEcommerceViewModel", this, true); }
        }

        public ISelecaoCommandParameter TabelaPrecoCommandParameter
        {
            // The row chosen in the price table list is passed to PreencherTabelaPreco.
            get { return new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView", PreencherTabelaPreco, true); }
        }

        public ICommand RemoverTabelaPrecoCommand { get; set; }
        public ICommand CarregarArquivoCommand { get; set; }
        public ICommand RemoverArquivoCommand { get; set; }

        private void RemoverTabelaPreco()
        {
            // Clearing goes through the same path as a selection, so it also sets both price table
            // fields from TabelaPrecoDtoNull and reloads the price.
            PreencherTabelaPreco(new TabelaPrecoDtoNull());
        }

        void PreencherTabelaPreco(TabelaPrecoDto tabelaPrecoDto)
        {
            TabelaPrecoDescricao = tabelaPrecoDto.Descricao;
            // The table's Id becomes the reference that AtualizarPreco sends to the service.
            TabelaPrecoReferencia = tabelaPrecoDto.Id;

            AtualizarPreco();
        }

        private void AtualizarPreco()
        {
            // The loader is shown on the main thread, the service call runs as a task, and the
            // continuation returns to the main thread to hide the loader and touch bound
            // properties.
            ThreadPrincipal.Executar(
                () =>
                {
                    LoaderProcessoService.MostrarLoader("Atualizando preços...");
                });

            // Asks for the price of this one product reference under the selected table.
            _service.Canal<ISincronizacaoEcommerceModuleService, System.Threading.Tasks.Task<IDictionary<string, decimal>>>
                (service => service.ObterPrecos(new List<string> { ProdutoEmpresaReferencia }, TabelaPrecoReferencia))
                .ContinueWith(task =>
                {
                    ThreadPrincipal.Executar(
                    () =>
                    {
                        LoaderProcessoService.EsconderLoader();
                        // On failure the exception is shown and PrecoPromocional keeps its current
                        // value.
                        if (task.IsFaulted)
                        {
                            task.Exception.ShowLastException("", false, false);
                            return;
                        }

                        // The price is found by the key equal to ProdutoEmpresaReferencia. If the
                        // key is missing, FirstOrDefault returns a default pair, so
                        // PrecoPromocional becomes 0.
                        PrecoPromocional = task.Result.FirstOrDefault(x => x.Key.Equals(ProdutoEmpresaReferencia)).Value;
                    });
                });;
        }

        private bool PodeRemoverTabelaPreco()
        {
            // Removal is enabled only while a price table reference is set.
            return !string.IsNullOrEmpty(TabelaPrecoReferencia);
        }

        private void CarregarArquivo()
        {
            // The current file is cleared and ExcluirArquivo is set before the dialog opens, so
            // cancelling leaves the product with no file.
            RemoverArquivo();
            var ArquivoDigital = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione o arquivo",
                Filter = "Todos Arquivos (*.*)|*.*",
            };

            if (ArquivoDigital.ShowDialog() != DialogResult.OK)
                return;

            // The whole file is read into memory and stored as base64; SafeFileName keeps the name
            // without its folder path.
            var srArquivo = File.ReadAllBytes(ArquivoDigital.FileName);

            Arquivo = Convert.ToBase64String(srArquivo);
            NomeArquivo = ArquivoDigital.SafeFileName;
        }

        private void RemoverArquivo()
        {
            // Clears both name and content and marks the stored file for deletion; the emptied
            // name also makes the remove command's condition false.
            NomeArquivo = string.Empty;
            Arquivo = string.Empty;
            ExcluirArquivo = true;
        }
    }
}
