/*
 * Edits the boleto settings of a bank account. It copies a BoletoDto into bindable properties and
 * into combo-box view models built from the bank's option lists, then writes them back as a new
 * BoletoDto on the account. When the bank has a matching DePagar integration, the constructor adds
 * a transmission type with code 2. Choosing that type loads the bank's DePagar accounts and
 * switches validation to require one of them. ProjectedAsViewModel and AtualizarDto both rely on
 * the combos that only the full constructor creates, and the bank lives in a static field shared
 * with the static Convenio validator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Banco;
using MelriRa.Infrastructure.Crosscutting.Util;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Contas.ViewModels.FinalidadesArquivo;
using Otus.Modulo.Contas.ViewModels.FormasCadastramento;
using Otus.Modulo.Contas.ViewModels.IdentificacoesAceite;
using Otus.Modulo.Contas.ViewModels.Instrucoes;
using Otus.Modulo.Contas.ViewModels.LayoutsArquivo;
using Otus.Modulo.Contas.ViewModels.SolucoesCef;
using Otus.Modulo.Contas.ViewModels.TiposCobranca;
using Otus.Modulo.Contas.ViewModels.TiposDistribuicao;
using Otus.Modulo.Contas.ViewModels.TiposEmissao;
using Otus.Modulo.Contas.ViewModels.TiposTransmissao;
using CarteiraComboBoxViewModel = Otus.Modulo.Contas.ViewModels.Carteiras.CarteiraComboBoxViewModel;
using EspecieTituloComboBoxViewModel = Otus.Modulo.Contas.ViewModels.EspeciesTitulo.EspecieTituloComboBoxViewModel;
using SolucaoComboBoxViewModel = Otus.Modulo.Contas.ViewModels.SolucoesCef.SolucaoComboBoxViewModel;

namespace Otus.Modulo.Contas.ViewModels
{
    /// <summary>
    /// Dto is the BoletoDto handed to the base constructor. The Aceite, FinalidadeArquivo and
    /// LayoutArquivo view models read parts of it directly, while the scalar fields are copied only
    /// by ProjectedAsViewModel.
    /// </summary>
    public class BoletoViewModel : ViewModelDtoBase<BoletoDto>
    {
        #region Imperatives

        /// <summary>
        /// A new dialog replaces this on every SelecionarDiretorio call; being static, all
        /// instances share the one slot.
        /// </summary>
        private static FolderBrowserDialog _folderBrowserDialog;
        /// <summary>
        /// Static, so each constructor call overwrites it. Every instance, the static
        /// ValidarConvenioBb and the DePagar account filters use the bank of the most recently
        /// constructed BoletoViewModel. The parameterless constructor leaves it untouched.
        /// </summary>
        private static BancoDto _banco;

        /// <summary>
        /// Leaves the combos, the account list and the commands unset, so ProjectedAsViewModel,
        /// AtualizarDto and Dispose need the other constructor to have run.
        /// </summary>
        public BoletoViewModel()
        { }

        /// <summary>
        /// Each option combo is built from the bank's own lists, and the object Criar returns is
        /// what gets stored.
        /// </summary>
        public BoletoViewModel(BoletoDto dto, BancoDto banco)
            : base(dto)
        {
            _banco = banco;

            Aceite = new IdentificacaoAceiteComboBoxViewModel(Dto.IdentificacaoAceiteNaoAceite);
            FinalidadeArquivo = new FinalidadeArquivoComboBoxViewModel(Dto.FinalidadeArquivoRemessaRetorno);
            // The layout combo receives both the Dto's current layout and the bank's available
            // layouts to choose from.
            LayoutArquivo = new LayoutArquivoComboBoxViewModel(Dto.LayoutArquivoRemessaRetorno, banco.LayoutsArquivoRemessaRetornoDto);

            TiposEmissao = new TipoEmissaoComboBoxViewModel(banco.TiposEmissao).Criar();
            TiposTransmissao = new TipoTransmissaoComboBoxViewModel(banco.TiposTransmissao).Criar();

            // Created empty and filled only when DePagar is chosen or during projection, so an
            // empty list means the accounts have not been loaded yet.
            ContasDePagar = new Lista<ContasDto>();
            // The integration's bank code goes through ToInt and back to text before comparison,
            // so only its integer value matters against the bank code. An integration counts when
            // it is in production or when the test environment is valid.
            if (DePagarService.BancosHomologados.integracoes.Any(x => x.codigo_banco.ToInt().ToString() == _banco.Codigo.ToString() && (x.producao || AmbienteTeste.IsValid)))
            {
                if (TiposTransmissao.IsExactlyObject<TipoTransmissaoComboBoxNullViewModel>()) //Significa que está vindo de um layout que somente está disponível a leitura, portanto deve-se incluir o item "DePagar" antes de rodar o comando Criar()
                {
                    // Replaces the null combo with a real one whose only item is DePagar.
                    var tiposTransmissao = new List<TipoTransmissaoDto>();

                    tiposTransmissao.Add(new TipoTransmissaoDto { Codigo = 2, Descricao = "DePagar" });

                    TiposTransmissao = new TipoTransmissaoComboBoxViewModel(tiposTransmissao).Criar();
                }
                else
                {
                    // Appends DePagar with code 2, the code that OnAlterouTipoEmissaoEvent,
                    // ProjectedAsViewModel and the validity rules test for.
                    TiposTransmissao.Adicionar(new TipoTransmissaoDto { Codigo = 2, Descricao = "DePagar" });
                }
            }

            TiposCobranca = new TipoCobrancaComboBoxViewModel(banco.TiposCobranca).Criar();
            TiposDistribuicao = new TipoDistribuicaoComboBoxViewModel(banco.TiposDistribuicao).Criar();
            FormasCadastramento = new FormaCadastramentoComboBoxViewModel(banco.FormasCadastramento).Criar();
            EspeciesTitulo = new EspecieTituloComboBoxViewModel(banco.EspeciesTitulo).Criar();
            Carteiras = new CarteiraComboBoxViewModel(banco.Carteiras).Criar();
            Solucoes = new SolucaoComboBoxViewModel(banco.Solucoes).Criar();
            PrimeiraInstrucao = new PrimeiraInstrucaoComboBoxViewModel(banco.Instrucoes).Criar();
            SegundaInstrucao = new SegundaInstrucaoComboBoxViewModel(banco.Instrucoes).Criar();

            DiretorioArquivoRemessaCommand = new DelegateCommand(AlterarDiretorioArquivoRemessa);
            DiretorioArquivoRetornoCommand = new DelegateCommand(AlterarDiretorioArquivoRetorno);

            // Subscribed only after the DePagar step may have replaced TiposTransmissao, so the
            // handler is attached to the combo actually stored in the property. Subscribing
            // earlier could leave the shown combo without a handler.
            TiposTransmissao.AlterouItemSelecionadoEvent += OnAlterouTipoEmissaoEvent;
        }

        private void AlterarDiretorioArquivoRetorno()
        {
            // Opens the picker at the current directory and stores whatever path comes back.
            DiretorioArquivoRetorno = SelecionarDiretorio("Diretório do arquivo de retorno", DiretorioArquivoRetorno);
        }

        private void AlterarDiretorioArquivoRemessa()
        {
            DiretorioArquivoRemessa = SelecionarDiretorio("Diretório do arquivo de remessa", DiretorioArquivoRemessa);
        }

        /// <summary>
        /// The dialog result is not checked. The returned path is whatever SelectedPath holds once
        /// the dialog closes, and it starts as the current value, so cancelling gives back the
        /// value already set.
        /// </summary>
        private static string SelecionarDiretorio(string descricao, string selectedPath)
        {
            _folderBrowserDialog = new FolderBrowserDialog
            {
                Description = descricao,
                SelectedPath = selectedPath
            };

            _folderBrowserDialog.ShowDialog();

            return _folderBrowserDialog.SelectedPath;
        }

        #endregion

        /// <summary>
        /// Both directory properties are loaded from the Dto during projection, changed by the
        /// folder commands and written back as they stand by AtualizarDto.
        /// </summary>
        public string DiretorioArquivoRemessa
        {
            get { return GetProperty(() => DiretorioArquivoRemessa); }
            set { SetProperty(() => DiretorioArquivoRemessa, value); }
        }

        public string DiretorioArquivoRetorno
        {
            get { return GetProperty(() => DiretorioArquivoRetorno); }
            set { SetProperty(() => DiretorioArquivoRetorno, value); }
        }

        public ComboBoxViewModel<TipoEmissaoDto> TiposEmissao
        {
            get { return GetProperty(() => TiposEmissao); }
            set { SetProperty(() => TiposEmissao, value); }
        }

        /// <summary>
        /// Can hold the combo built from the bank's list or one rebuilt by the constructor's
        /// DePagar step; the selection handler is attached to whichever one ends up here.
        /// </summary>
        public ComboBoxViewModel<TipoTransmissaoDto> TiposTransmissao
        {
            get { return GetProperty(() => TiposTransmissao); }
            set { SetProperty(() => TiposTransmissao, value); }
        }

        /// <summary>
        /// The bank's DePagar accounts. They are loaded only while the list is empty, so selecting
        /// DePagar again does not reload or duplicate them.
        /// </summary>
        public Lista<ContasDto> ContasDePagar
        {
            get { return GetProperty(() => ContasDePagar); }
            set { SetProperty(() => ContasDePagar, value); }
        }

        /// <summary>
        /// True while the selected transmission type has code 2; Valido and Pendencies change
        /// behaviour on it.
        /// </summary>
        public bool TiposTransmissaoIsDePagar
        {
            get { return GetProperty(() => TiposTransmissaoIsDePagar); }
            set { SetProperty(() => TiposTransmissaoIsDePagar, value); }
        }

        /// <summary>
        /// Runs whenever the transmission combo's selection changes. A null selection counts as not
        /// DePagar, because null is not equal to 2.
        /// </summary>
        public void OnAlterouTipoEmissaoEvent(object sender, TipoTransmissaoDto tipo)
        {
            TiposTransmissaoIsDePagar = tipo?.Codigo == 2;
            
            // Accounts are fetched only on a switch to DePagar while the list is still empty.
            if (TiposTransmissaoIsDePagar && !ContasDePagar.Itens.Any())
            {
                // When the service is unavailable, the method returns before the Valido
                // notification at the end, even though the flag has already changed.
                if (!DePagarService.Disponivel)
                    return;

                // Keeps only the accounts whose cod_banco, read as an integer, equals this bank's
                // code.
                ContasDePagar.Adicionar(DePagarService.Contas.Where(x => x.cod_banco.ToInt().ToString() == _banco.Codigo.ToString()).ToList());

                // The list stays empty after this message, so the next DePagar selection tries the
                // fetch again.
                if (!ContasDePagar.Itens.Any())
                    DialogoFactory.MostrarDialogoConfirma("Nenhuma conta deste banco está configurada na plataforma DePagar. Realize o cadastro da conta e tente novamente.");
            }

            // Valido depends on the flag and on the account selection, so the view has to re-read
            // it after each change.
            RaisePropertyChanged(() => Valido);
        }

        public ComboBoxViewModel<TipoCobrancaDto> TiposCobranca
        {
            get { return GetProperty(() => TiposCobranca); }
            set { SetProperty(() => TiposCobranca, value); }
        }

        public ComboBoxViewModel<TipoDistribuicaoDto> TiposDistribuicao
        {
            get { return GetProperty(() => TiposDistribuicao); }
            set { SetProperty(() => TiposDistribuicao, value); }
        }

        public ComboBoxViewModel<FormaCadastramentoDto> FormasCadastramento
        {
            get { return GetProperty(() => FormasCadastramento); }
            set { SetProperty(() => FormasCadastramento, value); }
        }

        public ComboBoxViewModel<EspecieTituloDto> EspeciesTitulo
        {
            get { return GetProperty(() => EspeciesTitulo); }
            set { SetProperty(() => EspeciesTitulo, value); }
        }

        public ComboBoxViewModel<CarteiraDto> Carteiras
        {
            get { return GetProperty(() => Carteiras); }
            set { SetProperty(() => Carteiras, value); }
        }

        public ComboBoxViewModel<SolucaoDto> Solucoes
        {
            get { return GetProperty(() => Solucoes); }
            set { SetProperty(() => Solucoes, value); }
        }

        public ComboBoxViewModel<InstrucaoDto> PrimeiraInstrucao
        {
            get { return GetProperty(() => PrimeiraInstrucao); }
            set { SetProperty(() => PrimeiraInstrucao, value); }
        }

        public int DiasPrimeiraInstrucao
        {
            get { return GetProperty(() => DiasPrimeiraInstrucao); }
            set { SetProperty(() => DiasPrimeiraInstrucao, value); }
        }

        public ComboBoxViewModel<InstrucaoDto> SegundaInstrucao
        {
            get { return GetProperty(() => SegundaInstrucao); }
            set { SetProperty(() => SegundaInstrucao, value); }
        }

        public int DiasSegundaInstrucao
        {
            get { return GetProperty(() => DiasSegundaInstrucao); }
            set { SetProperty(() => DiasSegundaInstrucao, value); }
        }

        public IdentificacaoAceiteComboBoxViewModel Aceite
        {
            get { return GetProperty(() => Aceite); }
            set { SetProperty(() => Aceite, value); }
        }

        public FinalidadeArquivoComboBoxViewModel FinalidadeArquivo
        {
            get { return GetProperty(() => FinalidadeArquivo); }
            set { SetProperty(() => FinalidadeArquivo, value); }
        }

        public LayoutArquivoComboBoxViewModel LayoutArquivo
        {
            get { return GetProperty(() => LayoutArquivo); }
            set { SetProperty(() => LayoutArquivo, value); }
        }

        /// <summary>
        /// With AllowEmptyStrings false, null, empty and whitespace-only values fail; CodigoCedente
        /// and DigitoCodigoCedente below follow the same rule.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Local de pagamento' é obrigatório.")]
        public string LocalPagamento
        {
            get { return GetProperty(() => LocalPagamento); }
            set { SetProperty(() => LocalPagamento, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Cedente' é obrigatório.")]
        public string CodigoCedente
        {
            get { return GetProperty(() => CodigoCedente); }
            set { SetProperty(() => CodigoCedente, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Dígito do cedente' é obrigatório.")]
        public string DigitoCodigoCedente
        {
            get { return GetProperty(() => DigitoCodigoCedente); }
            set { SetProperty(() => DigitoCodigoCedente, value); }
        }

        public string Operacao
        {
            get { return GetProperty(() => Operacao); }
            set { SetProperty(() => Operacao, value); }
        }

        /// <summary>
        /// Checked by the static ValidarConvenioBb rather than by Required, because the field is
        /// mandatory only for bank code 1.
        /// </summary>
        [CustomValidation(typeof(BoletoViewModel), "ValidarConvenioBb", ErrorMessage = "O campo 'Convênio' é obrigatório para o banco selecionado.")]
        public string Convenio
        {
            get { return GetProperty(() => Convenio); }
            set { SetProperty(() => Convenio, value); }
        }

        /// <summary>
        /// Only bank code 1 is restricted; any other code passes, even with an empty value. For
        /// code 1 the value must be non-empty and exactly 4, 6 or 7 characters long. Only the
        /// length is checked, so "1234567" passes and "12345" fails. Failures carry an empty
        /// message, so the text shown comes from the ErrorMessage on the Convenio attribute.
        /// </summary>
        public static ValidationResult ValidarConvenioBb(object value, ValidationContext context)
        {
            if (!_banco.Codigo.Equals(1)) return ValidationResult.Success;

            var valueStr = value as string;

            // Null and empty fail here, which also keeps the Length checks below from reading a
            // null string.
            if (_banco.Codigo.Equals(1) && string.IsNullOrEmpty(value as string)) return new ValidationResult(string.Empty); // não aceitar vazio
            if (_banco.Codigo.Equals(1))
                if (valueStr.Length.Equals(4)) //Convenio de 4 dígitos
                    return ValidationResult.Success;
            if (_banco.Codigo.Equals(1))
                if (valueStr.Length.Equals(6)) //Convenio de 6 dígitos
                    return ValidationResult.Success;
            if (_banco.Codigo.Equals(1))
                if (valueStr.Length.Equals(7)) //Convenio de 7 dígitos
                    return ValidationResult.Success;
            // Reached by bank code 1 with any length other than 4, 6 or 7.
            return new ValidationResult(string.Empty);
        }

        public string Contrato
        {
            get { return GetProperty(() => Contrato); }
            set { SetProperty(() => Contrato, value); }
        }

        public long SequenciaInicialNossoNumero
        {
            get { return GetProperty(() => SequenciaInicialNossoNumero); }
            set { SetProperty(() => SequenciaInicialNossoNumero, value); }
        }

        public long SequenciaAtualNossoNumero
        {
            get { return GetProperty(() => SequenciaAtualNossoNumero); }
            set { SetProperty(() => SequenciaAtualNossoNumero, value); }
        }

        public int NumeroSequencialArquivo
        {
            get { return GetProperty(() => NumeroSequencialArquivo); }
            set { SetProperty(() => NumeroSequencialArquivo, value); }
        }

        public int DiasIniciarCobrancaDeJuro
        {
            get { return GetProperty(() => DiasIniciarCobrancaDeJuro); }
            set { SetProperty(() => DiasIniciarCobrancaDeJuro, value); }
        }

        public decimal PercentualJuroMensal
        {
            get { return GetProperty(() => PercentualJuroMensal); }
            set { SetProperty(() => PercentualJuroMensal, value); }
        }

        public int DiasIniciarCobrancaDaMulta
        {
            get { return GetProperty(() => DiasIniciarCobrancaDaMulta); }
            set { SetProperty(() => DiasIniciarCobrancaDaMulta, value); }
        }

        public decimal PercentualMulta
        {
            get { return GetProperty(() => PercentualMulta); }
            set { SetProperty(() => PercentualMulta, value); }
        }

        public int DiasAntesVencimentoParaAplicarDesconto
        {
            get { return GetProperty(() => DiasAntesVencimentoParaAplicarDesconto); }
            set { SetProperty(() => DiasAntesVencimentoParaAplicarDesconto, value); }
        }

        public decimal PercentualDesconto
        {
            get { return GetProperty(() => PercentualDesconto); }
            set { SetProperty(() => PercentualDesconto, value); }
        }

        public string OutrasInstrucoes
        {
            get { return GetProperty(() => OutrasInstrucoes); }
            set { SetProperty(() => OutrasInstrucoes, value); }
        }

        public string Beneficiario
        {
            get { return GetProperty(() => Beneficiario); }
            set { SetProperty(() => Beneficiario, value); }
        }

        public bool MostrarComprovanteEntrega
        {
            get { return GetProperty(() => MostrarComprovanteEntrega); }
            set { SetProperty(() => MostrarComprovanteEntrega, value); }
        }

        public bool FormatoCarne
        {
            get { return GetProperty(() => FormatoCarne); }
            set { SetProperty(() => FormatoCarne, value); }
        }

        public string CodigoExclusivoBanese
        {
            get { return GetProperty(() => CodigoExclusivoBanese); }
            set { SetProperty(() => CodigoExclusivoBanese, value); }
        }

        /// <summary>
        /// Copies the Dto's scalar fields into the bindable properties, then positions each combo
        /// on the option stored in the Dto. It ends by notifying Valido so the view reflects the
        /// loaded state.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            LocalPagamento = Dto.LocalPagamento;
            CodigoCedente = Dto.CodigoCedente;
            DigitoCodigoCedente = Dto.DigitoCodigoCedente;
            Operacao = Dto.Operacao;
            Convenio = Dto.Convenio;
            Contrato = Dto.Contrato;
            DiasIniciarCobrancaDeJuro = Dto.DiasIniciarCobrancaDeJuro;
            PercentualJuroMensal = Dto.PercentualJuroMensal;
            DiasIniciarCobrancaDaMulta = Dto.DiasIniciarCobrancaDaMulta;
            PercentualMulta = Dto.PercentualMulta;
            DiasAntesVencimentoParaAplicarDesconto = Dto.DiasAntesVencimentoParaAplicarDesconto;
            PercentualDesconto = Dto.PercentualDesconto;
            OutrasInstrucoes = Dto.OutrasInstrucoes;
            DiasPrimeiraInstrucao = Dto.DiasPrimeiraInstrucao;
            DiasSegundaInstrucao = Dto.DiasSegundaInstrucao;
            Beneficiario = Dto.Beneficiario;
            SequenciaInicialNossoNumero = Dto.SequenciaInicialNossoNumero;
            SequenciaAtualNossoNumero = Dto.SequenciaAtualNossoNumero;
            NumeroSequencialArquivo = Dto.NumeroSequencialArquivo;
            DiretorioArquivoRetorno = Dto.DiretorioArquivoRetorno;
            DiretorioArquivoRemessa = Dto.DiretorioArquivoRemessa;
            MostrarComprovanteEntrega = Dto.MostrarComprovanteEntrega;
            FormatoCarne = Dto.FormatoCarne;
            TiposEmissao.Posicionar(Dto.TipoEmissao);
            TiposCobranca.Posicionar(Dto.TipoCobranca);
            TiposTransmissao.Posicionar(Dto.TipoTransmissao);
            TiposDistribuicao.Posicionar(Dto.TipoDistribuicao);
            FormasCadastramento.Posicionar(Dto.FormaCadastramento);
            EspeciesTitulo.Posicionar(Dto.EspecieTitulo);
            Carteiras.Posicionar(Dto.Carteira);
            Solucoes.Posicionar(Dto.Solucao);
            PrimeiraInstrucao.Posicionar(Dto.PrimeiraInstrucao);
            SegundaInstrucao.Posicionar(Dto.SegundaInstrucao);
            CodigoExclusivoBanese = Dto.CodigoExclusivoBanese;
            // Computed directly from the positioned selection; a null selection gives false.
            TiposTransmissaoIsDePagar = TiposTransmissao.ItemSelecionado?.Codigo == 2;

            // Accounts load whenever the DePagar item exists and the service is available, even if
            // another type is selected. A later switch to DePagar then finds the list filled and
            // skips the fetch in the handler.
            if (TiposTransmissao.Itens.Any(x => x.Codigo == 2) && DePagarService.Disponivel)
            {
                if (!ContasDePagar.Itens.Any())
                    ContasDePagar.Adicionar(DePagarService.Contas.Where(x => x.cod_banco.ToInt().ToString() == _banco.Codigo.ToString()).ToList());

                // Selects the account whose id, as text, equals the stored IdContaDePagar.
                ContasDePagar.Posicionar(x => x.id.ToString() == Dto.IdContaDePagar);
            }

            RaisePropertyChanged(() => Valido);
        }

        /// <summary>
        /// Writes the edited values into the account passed by reference. Anything that is not a
        /// ContaDto becomes null through the as cast and is ignored.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var conta = dto as ContaDto;

            if (conta.IsNull()) return;

            // A new BoletoDto replaces the account's boleto, so only the fields set here and the
            // three attached below reach it. IdContaDePagar takes the selected account's id, else
            // the Dto's stored id, else an empty string; with no selection and a null stored id it
            // becomes empty.
            conta.Agencia.Boleto = new BoletoDto
            {
                CodigoCedente = CodigoCedente,
                DigitoCodigoCedente = DigitoCodigoCedente,
                Operacao = Operacao,
                Convenio = Convenio,
                Contrato = Contrato,
                DiasIniciarCobrancaDeJuro = DiasIniciarCobrancaDeJuro,
                PercentualJuroMensal = PercentualJuroMensal,
                DiasIniciarCobrancaDaMulta = DiasIniciarCobrancaDaMulta,
                PercentualMulta = PercentualMulta,
                DiasAntesVencimentoParaAplicarDesconto = DiasAntesVencimentoParaAplicarDesconto,
                PercentualDesconto = PercentualDesconto,
                LocalPagamento = LocalPagamento,
                OutrasInstrucoes = OutrasInstrucoes,
                DiasPrimeiraInstrucao = DiasPrimeiraInstrucao,
                DiasSegundaInstrucao = DiasSegundaInstrucao,
                Beneficiario = Beneficiario,
                SequenciaInicialNossoNumero = SequenciaInicialNossoNumero,
                TipoEmissao = TiposEmissao.Dto(),
                TipoTransmissao = TiposTransmissao.Dto(),
                IdContaDePagar = ContasDePagar.ItemSelecionado?.id ?? (Dto.IdContaDePagar.IsNullOrEmpty() ? "" : Dto.IdContaDePagar),
                TipoCobranca = TiposCobranca.Dto(),
                TipoDistribuicao = TiposDistribuicao.Dto(),
                FormaCadastramento = FormasCadastramento.Dto(),
                EspecieTitulo = EspeciesTitulo.Dto(),
                Carteira = Carteiras.Dto(),
                Solucao = Solucoes.Dto(),
                PrimeiraInstrucao = PrimeiraInstrucao.Dto(),
                SegundaInstrucao = SegundaInstrucao.Dto(),
                DiretorioArquivoRetorno = DiretorioArquivoRetorno,
                DiretorioArquivoRemessa = DiretorioArquivoRemessa,
                NumeroSequencialArquivo = NumeroSequencialArquivo,
                MostrarComprovanteEntrega = MostrarComprovanteEntrega,
                FormatoCarne = FormatoCarne,
                CodigoExclusivoBanese = CodigoExclusivoBanese
            };
            
            // Aceite, layout and finalidade each fill a fresh DTO through their own view model by
            // ref, and that DTO is then attached to the new boleto.
            var identificacaoAceiteNaoAceite = new IdentificacaoAceiteNaoAceiteDto();

            Aceite.AtualizarDto(ref identificacaoAceiteNaoAceite);

            conta.Agencia.Boleto.IdentificacaoAceiteNaoAceite = identificacaoAceiteNaoAceite;

            var layoutArquivo = new LayoutArquivoRemessaRetornoDto();

            LayoutArquivo.AtualizarDto(ref layoutArquivo);

            conta.Agencia.Boleto.LayoutArquivoRemessaRetorno = layoutArquivo;
            var finalidadeArquivoRemessaRetorno = new FinalidadeArquivoRemessaRetornoDto();

            conta.Agencia.Boleto.FinalidadeArquivoRemessaRetorno = finalidadeArquivoRemessaRetorno;

            FinalidadeArquivo.AtualizarDto(ref finalidadeArquivoRemessaRetorno);

            // The base class receives the account only after its boleto has been rebuilt.
            base.AtualizarDto(ref conta);
        }

        /// <summary>
        /// In DePagar mode base.Valido is ignored entirely; a selected DePagar account is all that
        /// is required.
        /// </summary>
        public override bool Valido
        {
            get { return !TiposTransmissaoIsDePagar ? base.Valido : ContasDePagar.PossuiItemSelecionado; }
        }

        /// <summary>
        /// Empty in DePagar mode, matching Valido, which then skips the base rules; otherwise the
        /// base list is returned.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                return !TiposTransmissaoIsDePagar
                    ? base.Pendencies
                    : new string[0];
            }
        }

        /// <summary>
        /// Disposes the child combo view models and the account list before the base.
        /// </summary>
        public override void Dispose()
        {
            Aceite.Dispose();
            FinalidadeArquivo.Dispose();
            LayoutArquivo.Dispose();
            TiposEmissao.Dispose();
            TiposTransmissao.Dispose();
            ContasDePagar.Dispose();
            TiposDistribuicao.Dispose();
            TiposCobranca.Dispose();
            FormasCadastramento.Dispose();
            EspeciesTitulo.Dispose();
            Carteiras.Dispose();
            Solucoes.Dispose();

            base.Dispose();
        }

        /// <summary>
        /// Both commands are set only in the full constructor and stay null after the parameterless
        /// one.
        /// </summary>
        public ICommand DiretorioArquivoRemessaCommand { get; set; }
        public ICommand DiretorioArquivoRetornoCommand { get; set; }
    }
}
