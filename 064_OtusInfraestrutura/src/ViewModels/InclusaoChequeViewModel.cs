/*
 * Cheque entry. InclusaoChequeViewModel projects a ChequeDto into validated, bindable fields and
 * writes them back. InclusaoChequeFormulario wraps it in a single tab, and
 * InclusaoChequeFichaViewModel is the form screen built on them. The bank is picked through a
 * selection parameter that opens the bank list and stores the chosen bank, which refreshes the
 * required BancoDescricao. DateTime.MinValue in the DTO becomes today for the issue date and null
 * for the post-dated date, and a null post-dated date is written back as MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public class InclusaoChequeViewModel : ViewModelDtoBase<ChequeDto>,
                                           IViewModelPrincipal
    {
        private string _documentoEmissor;

        public InclusaoChequeViewModel()
        {
        }

        public InclusaoChequeViewModel(ChequeDto chequeDto) : base(chequeDto)
        {
        }

        public ISelecaoCommandParameter BancoCommandParameter
        {
            get
            {
                // A new parameter is built on each read; its callback sets Banco from the selected
                // bank.
                return new SelecaoCommandParameter<BancoDto>("BancoListaView", banco =>
                {
                    Banco = banco;
                }, true);
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = @"O campo 'Banco' é obrigatório.")]
        public string BancoDescricao => Banco?.ToText;

        public BancoDto Banco
        {
            get { return GetProperty(() => Banco); }
            // The change callback raises BancoDescricao's change so its text and required check
            // follow the bank.
            set { SetProperty(() => Banco, value, () => RaisePropertyChanged(() => BancoDescricao)); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = @"O campo 'Agência' é obrigatório.")]
        public string Agencia
        {
            get { return GetProperty(() => Agencia); }
            set { SetProperty(() => Agencia, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = @"O campo 'Conta' é obrigatório.")]
        public string Conta
        {
            get { return GetProperty(() => Conta); }
            set { SetProperty(() => Conta, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = @"O campo 'Número do cheque' é obrigatório.")]
        public string Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = @"O campo 'Valor' é obrigatório.")]
        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public DateTime Emissao
        {
            get { return GetProperty(() => Emissao); }
            set { SetProperty(() => Emissao, value); }
        }

        public DateTime? PreDatado
        {
            get { return GetProperty(() => PreDatado); }
            set { SetProperty(() => PreDatado, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = @"O campo 'Nome do emissor' é obrigatório.")]
        public string NomeEmissor
        {
            get { return GetProperty(() => NomeEmissor); }
            set { SetProperty(() => NomeEmissor, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = @"O campo 'Documento do emissor' é obrigatório.")]
        [Cnpj(ErrorMessage = "O 'Documento do emissor' inválido.")]
        public string DocumentoEmissor
        {
            get
            {
                // Reading reformats the stored text. After RemoveCaracteresAlfanumerico, 11 or 14
                // remaining characters are parsed as a number and masked, e.g. 12345678901 becomes
                // 123.456.789-01 and 12345678000195 becomes 12.345.678/0001-95. The result is
                // written back through the setter; other lengths keep the typed text.
                var documento = _documentoEmissor.RemoveCaracteresAlfanumerico();
                if (documento.Length > 0)
                {
                    // Zeros dropped by the number parse return through the zero placeholders, e.g.
                    // 01234567890 formats as 012.345.678-90.
                    var numero = System.Convert.ToInt64(documento);
                    if (documento.Length == 11)
                        DocumentoEmissor = numero.ToString(@"000\.000\.000\-00");
                    else if (documento.Length == 14)
                        DocumentoEmissor = numero.ToString(@"00\.000\.000\/0000\-00");
                }
                return GetProperty(() => DocumentoEmissor);
            }
            set
            {
                _documentoEmissor = value;
                SetProperty(() => DocumentoEmissor, value);
            }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Banco = Dto.Banco;
            Agencia = Dto.Agencia;
            Conta = Dto.Conta;
            Numero = Dto.Numero;
            Valor = Dto.Valor;
            // A DTO without an issue date (MinValue) starts with today's date.
            Emissao = Dto.Emissao == DateTime.MinValue ? DateTime.Today : Dto.Emissao;
            // MinValue means no post-dated date and is shown as empty.
            PreDatado = Dto.PreDatado == DateTime.MinValue ? (DateTime?)null : Dto.PreDatado;
            NomeEmissor = Dto.NomeEmissor;
            DocumentoEmissor = Dto.DocumentoEmissor;
            Observacao = Dto.Observacao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Expects a ChequeDto; any other type makes chequeDto null.
            var chequeDto = dto as ChequeDto;
            chequeDto.Banco = Banco;
            chequeDto.Agencia = Agencia;
            chequeDto.Conta = Conta;
            chequeDto.Numero = Numero;
            chequeDto.Valor = Valor;
            chequeDto.Emissao = Emissao;
            // A cleared post-dated date is stored as MinValue, which ProjectedAsViewModel reads
            // back as null.
            chequeDto.PreDatado = PreDatado ?? DateTime.MinValue;
            chequeDto.NomeEmissor = NomeEmissor;
            // Reading DocumentoEmissor here stores the masked text, with punctuation, in the DTO.
            chequeDto.DocumentoEmissor = DocumentoEmissor;
            chequeDto.Observacao = Observacao;
            base.AtualizarDto(ref chequeDto);
        }

        public virtual string ToTituloLista()
        {
            return string.Empty;
        }

        public virtual IFormulario CriarFormulario()
        {
            // Builds the form from the DTO held by this instance, with a new view model over it.
            return new InclusaoChequeFormulario(Dto);
        }

        public virtual string ToTituloFicha()
        {
            return "Inclusão de cheque";
        }
    }

    public class InclusaoChequeFormulario : FormularioEntity<ChequeDto>
    {
        public InclusaoChequeFormulario(ChequeDto dto) : base(dto)
        {
            // The form gets one tab, wrapping a new view model over the same DTO.
            this.AdicionarProjetarAbas
                (new InclusaoChequeAbaViewModel(new InclusaoChequeViewModel(dto)));
        }
    }

    public class InclusaoChequeAbaViewModel : AbaPrincipalViewModelBase
    {
        /// <summary>
        /// Fixed tab title and description are passed to the base along with the view model.
        /// </summary>
        public InclusaoChequeAbaViewModel(IViewModelPrincipal viewModel)
            : base("Cheque", "Dados principais", viewModel)
        {
        }
    }

    /// <summary>
    /// Empty subclass that binds the callback form base to ChequeDto and InclusaoChequeViewModel.
    /// </summary>
    public class InclusaoChequeFichaViewModel : FichaBaseCallBack<ChequeDto, InclusaoChequeViewModel>
    {
    }
}
