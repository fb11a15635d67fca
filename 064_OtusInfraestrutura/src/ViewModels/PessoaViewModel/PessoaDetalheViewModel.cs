/*
 * View model for choosing the person on a document and keeping that person's document numbers,
 * addresses, phone and email in a nested PessoaHistoricoViewModel. A person arrives through the
 * search command, through the selection parameter, or by projecting the constructor's Dto, and
 * every assignment to Pessoa runs CallBackSetPropriedadePessoa. That callback syncs NomePessoa,
 * replaces and rewires the history view model, fills it with addresses deduplicated by a text key,
 * and passes the person to the owner's callback. Call SetarDuplicando before the person is
 * assigned, because the duplication flag changes which addresses are loaded. ObterDto writes the
 * history edits back into the same Pessoa instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel
{
    public class PessoaDetalheViewModel : ViewModelDtoBase<PessoaDto>
    {
        /// <summary>
        /// Called each time Pessoa changes and each time the history view model reports a new
        /// address, so it must not be null.
        /// </summary>
        protected readonly Action<PessoaDto> CallbackSetPessoa;
        /// <summary>
        /// Only forwarded to the document view model factory when the history view model is built.
        /// </summary>
        protected readonly bool _exigirDocumento;

        /// <summary>
        /// Supplies the registration type and validation rules to the search;
        /// AtualizarValidateParameter replaces it.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> _validateParameterPessoa;

        // Indica se o ViewModel está projetando o Dto informado na construção.
        // Nesse estado a lista de endereços começa vazia, exceto quando o documento está sendo duplicado.
        private bool _projetandoDto;
        /// <summary>
        /// Read by CallBackSetPropriedadePessoa, so setting it later has no effect on the person
        /// already shown.
        /// </summary>
        private bool _duplicando;

        /// <summary>
        /// The validation parameter is dereferenced at once by AtualizarValidateParameter, so it
        /// must not be null.
        /// </summary>
        public PessoaDetalheViewModel(PessoaDto dto, Action<PessoaDto> callbackSetPessoa, ValidateParameterPessoa<PessoaDto> validateParameterPessoaDto, bool exigirDocumento = true) : base(dto)
        {
            CallbackSetPessoa = callbackSetPessoa;
            _exigirDocumento = exigirDocumento;

            RemoverPessoaCommand = new DelegateCommand(RemoverPessoa, PodeRemoverPessoa);
            MostrarDetalhesPessoaCommand = new DelegateCommand(MostrarDetalhesPessoa, PodeMostrarDetalhesPessoa);
            DetalhesPessoa = Visibility.Collapsed;
            AtualizarValidateParameter(validateParameterPessoaDto);
        }

        public void SetarDuplicando(bool duplicando)
        {
            _duplicando = duplicando;
        }

        public void AtualizarValidateParameter(ValidateParameterPessoa<PessoaDto> validateParameterPessoaDto)
        {
            _validateParameterPessoa = validateParameterPessoaDto;
            // The selection parameter's setter assigns Pessoa, so picking from the list runs the
            // same callback chain as a search. The property has no change notification of its own,
            // hence the explicit raise.
            PessoaCommandParameter = new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", pessoaDto => Pessoa = pessoaDto, validateParameterPessoaDto);
            PessoaCommandParameter.Parametros.Add("TipoPessoaCadastro", validateParameterPessoaDto.TipoPessoaCadastro);
            RaisePropertyChanged(() => PessoaCommandParameter);
        }

        /// <summary>
        /// The getter creates a new command on every read.
        /// </summary>
        public ICommand PesquisarPessoaCommand { get { return new DelegateCommand<ICommand>(PesquisarPessoa); } }

        /// <summary>
        /// async void: the search uses the typed name as its term, and an error thrown here cannot
        /// be awaited by the view. The found person is assigned to Pessoa, and any navigation
        /// parameter is handed to the command from the view.
        /// </summary>
        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            await Commands.PesquisaPessoa.ExecutarAsync(NomePessoa, _validateParameterPessoa.TipoPessoaCadastro
                , pessoaDto => Pessoa = pessoaDto
                , parametro => navegarCommand.Execute(parametro)
                , true, _validateParameterPessoa
                , new KeyValuePair<string, object>("TipoPessoaCadastro", _validateParameterPessoa.TipoPessoaCadastro));
        }

        public ISelecaoCommandParameter PessoaCommandParameter { get; set; }


        private bool PodeRemoverPessoa()
        {
            return !Pessoa.Is<PessoaDtoNull>();
        }

        private void RemoverPessoa()
        {
            // Assigning the null object triggers the full Pessoa callback, which rebuilds the
            // history view model for an empty person.
            Pessoa = new PessoaDtoNull();
        }

        private bool PodeMostrarDetalhesPessoa()
        {
            return !Pessoa.Is<PessoaDtoNull>();
        }

        public ICommand RemoverPessoaCommand { get; set; }
        public ICommand MostrarDetalhesPessoaCommand { get; set; }

        private void MostrarDetalhesPessoa()
        {
            DetalhesPessoa = DetalhesPessoa == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility DetalhesPessoa
        {
            get { return GetProperty(() => DetalhesPessoa); }
            set { SetProperty(() => DetalhesPessoa, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "A pessoa é obrigatória.")]
        public string NomePessoa
        {
            // Returns empty while Pessoa is null, so the Required rule fails until a person is
            // set.
            get { return Pessoa.IsNotNull() ? GetProperty(() => NomePessoa) : string.Empty; }
            set { SetProperty(() => NomePessoa, value, RemoverPessoaQuandoNomeApagado); }
        }

        private void RemoverPessoaQuandoNomeApagado()
        {
            // Clearing the text deselects the person. The PessoaDtoNull check stops a loop,
            // because assigning the null object sets NomePessoa again from its Nome.
            if (HelperString.IsNullOrEmpty(NomePessoa) && Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>())
            {
                Pessoa = new PessoaDtoNull();
            }
        }

        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            set { SetProperty(() => Pessoa, value, CallBackSetPropriedadePessoa); }
        }

        /// <summary>
        /// Passes only for a non-empty string: "Ana" passes, while "" or any non-string value fails
        /// with an empty message.
        /// </summary>
        public static ValidationResult ValidarPessoa(object value, ValidationContext context)
        {
            if (value.IsNotNull() && !string.IsNullOrEmpty(value as string))
            {
                return ValidationResult.Success;
            }
            return new ValidationResult(string.Empty);
        }

        /// <summary>
        /// Order matters. The address is fixed before the history view model is created, because
        /// creation reads EnderecoPrincipal. The old instance is unsubscribed and disposed before
        /// its replacement is wired. The owner is called only after the addresses are loaded.
        /// </summary>
        protected virtual void CallBackSetPropriedadePessoa()
        {
            if (Pessoa.Segmentacao.IsNotNull() && Pessoa.Segmentacao.IsNot<SegmentacaoDtoNull>() && Pessoa.Segmentacao.AlertarOperadorAoIndicarNaMovimentacao)
            {
                DialogoFactory.MostrarDialogoConfirma($"Você está indicando uma pessoa que possui segmentação:\n{Pessoa.Segmentacao.SegmentacaoToText}", false, HorizontalAlignment.Left);
            }
            NomePessoa = Pessoa.Nome;
            RaisePropertyChanged(() => NomePessoa);
            AplicarEnderecoDoDocumentoDuplicado();
            DisposePessoaHistorico();
            this.PessoaHistoricoViewModel = CriarPessoaHistoricoViewModel();
            this.PessoaHistoricoViewModel.PropertyChanged += PessoaHistoricoViewModelOnPropertyChanged;
            this.PessoaHistoricoViewModel.AlterouEnderecoEvent += PessoaHistoricoViewModelOnAlterouEnderecoEvent;
            // While projecting the constructor Dto, and not duplicating, the address list starts
            // empty. Otherwise it receives the person's deduplicated addresses.
            this.PessoaHistoricoViewModel.MontarEnderecos(_projetandoDto && !_duplicando
                ? new List<EnderecoDto>()
                : ObterEnderecosCadastro());
            CallbackSetPessoa(Pessoa);
            RaisePropertyChanged(() => PessoaHistoricoViewModel);
        }

        /// <summary>
        /// When duplicating, EnderecoPrincipal becomes the address whose key matches the one the
        /// document had selected. If none matches, the selected address is used.
        /// </summary>
        private void AplicarEnderecoDoDocumentoDuplicado()
        {
            if (!_duplicando || Pessoa.IsNull() || Pessoa.Is<PessoaDtoNull>())
            {
                return;
            }

            var enderecoSelecionado = Pessoa.EnderecoSelecionado;
            if (enderecoSelecionado.IsNull() || enderecoSelecionado.Is<EnderecoDtoNull>())
            {
                return;
            }

            var chaveEnderecoSelecionado = ObterChaveEndereco(enderecoSelecionado);
            Pessoa.EnderecoPrincipal = ObterEnderecosCadastro()
                .FirstOrDefault(x => ObterChaveEndereco(x).Equals(chaveEnderecoSelecionado)) ?? enderecoSelecionado;
        }

        /// <summary>
        /// An address chosen in the history view model becomes the main address, and the owner is
        /// notified. A null address, or no person, is ignored.
        /// </summary>
        private void PessoaHistoricoViewModelOnAlterouEnderecoEvent(object sender, EnderecoDto enderecoDto)
        {
            if (Pessoa.IsNull() || Pessoa.Is<PessoaDtoNull>() || enderecoDto.IsNull())
            {
                return;
            }

            Pessoa.EnderecoPrincipal = enderecoDto;
            CallbackSetPessoa(Pessoa);
        }

        /// <summary>
        /// Builds the list in this order: main address, each delivery address in the list, single
        /// delivery, billing, budget. Only the first address with each key is kept. Returns an
        /// empty list for a missing person.
        /// </summary>
        private List<EnderecoDto> ObterEnderecosCadastro()
        {
            var enderecos = new List<EnderecoDto>();
            if (Pessoa.IsNull() || Pessoa.Is<PessoaDtoNull>())
            {
                return enderecos;
            }

            AdicionarEndereco(enderecos, Pessoa.EnderecoPrincipal);
            foreach (var enderecoEntrega in Pessoa.EnderecosEntrega.ToListEmptyWhenNull())
            {
                AdicionarEndereco(enderecos, enderecoEntrega);
            }

            AdicionarEndereco(enderecos, Pessoa.EnderecoEntrega);
            AdicionarEndereco(enderecos, Pessoa.EnderecoCobranca);
            AdicionarEndereco(enderecos, Pessoa.EnderecoOrcamento);

            return enderecos;
        }

        /// <summary>
        /// Null addresses, null-object addresses and repeated keys are skipped. The check scans the
        /// list, so the cost grows with its square.
        /// </summary>
        private static void AdicionarEndereco(ICollection<EnderecoDto> enderecos, EnderecoDto enderecoDto)
        {
            if (enderecoDto.IsNull() || enderecoDto.Is<EnderecoDtoNull>())
            {
                return;
            }

            var chaveEndereco = ObterChaveEndereco(enderecoDto);
            if (enderecos.Any(x => ObterChaveEndereco(x).Equals(chaveEndereco)))
            {
                return;
            }

            enderecos.Add(enderecoDto);
        }

        /// <summary>
        /// Builds a key from trimmed, upper-cased fields, with 0 when there is no municipality.
        /// Example: Logradouro " Rua A ", Numero "10", Bairro "Centro", Cep "12345678", and
        /// Complemento, CodigoPostal and Municipio all null give "RUA A|10||CENTRO|12345678||0".
        /// </summary>
        private static string ObterChaveEndereco(EnderecoDto enderecoDto)
        {
            return string.Join("|", new[]
            {
                enderecoDto.Logradouro.ToStringEmptyWhenNull().Trim(),
                enderecoDto.Numero.ToStringEmptyWhenNull().Trim(),
                enderecoDto.Complemento.ToStringEmptyWhenNull().Trim(),
                enderecoDto.Bairro.ToStringEmptyWhenNull().Trim(),
                enderecoDto.Cep.ToStringEmptyWhenNull().ApenasNumeros(),
                enderecoDto.CodigoPostal.ToStringEmptyWhenNull().Trim(),
                (enderecoDto.Municipio?.CodigoIbge ?? 0).ToString()
            }).ToUpper();
        }

        /// <summary>
        /// Virtual so subclasses can supply their own history view model. It combines the document
        /// flags and numbers, an address view model for EnderecoPrincipal, and the main phone and
        /// email.
        /// </summary>
        protected virtual PessoaHistoricoViewModel CriarPessoaHistoricoViewModel()
        {
            return new PessoaHistoricoViewModel(
                FluentFactory<DocumentoViewModelFactory>.Init()
                    .SetarExigirDocumento(_exigirDocumento)
                    .SetarConsumidorReservadoSistema(Pessoa.ConsumidorReservadoSistema)
                    .SetarJuridica(Pessoa.Juridica.IsExactlyObject<JuridicaDto>())
                    .SetarDocumento(Pessoa.CpfCnpj)
                    .SetarCnpj(Pessoa.Juridica.Cnpj)
                    .SetarCpf(Pessoa.Cpf)
                    .SetarIdEstrangeiro(Pessoa.Estrangeiro.IdEstrangeiro)
                    .SetarIe(Pessoa.Ie.Numero)
                    .SetarRg(Pessoa.Fisica.Rg.Numero)
                    .Criar(),
                FluentFactory<EnderecoViewModelFactory>.Init()
                    .Criar(Pessoa.EnderecoPrincipal),
                Pessoa.TelefonePrincipal.Numero,
                Pessoa.EmailPrincipal.Endereco);
        }

        /// <summary>
        /// Re-raises the nested view model's changes as a change of this property, so bindings on
        /// it refresh.
        /// </summary>
        protected void PessoaHistoricoViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => PessoaHistoricoViewModel);
        }

        [ValidAttribute]
        public PessoaHistoricoViewModel PessoaHistoricoViewModel
        {
            get { return GetProperty(() => PessoaHistoricoViewModel); }
            set { SetProperty(() => PessoaHistoricoViewModel, value); }
        }

        /// <summary>
        /// The flag is reset in finally, so an exception during assignment cannot leave later
        /// assignments loading empty address lists.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            _projetandoDto = true;
            try
            {
                Pessoa = Dto;
            }
            finally
            {
                _projetandoDto = false;
            }
        }

        /// <summary>
        /// Returns the same Pessoa instance after the history view model has written its edits into
        /// it, not a copy.
        /// </summary>
        public virtual PessoaDto ObterDto()
        {
            var pessoaJuridica = Pessoa;
            PessoaHistoricoViewModel.AtualizarDto(pessoaJuridica);
            return pessoaJuridica;
        }

        /// <summary>
        /// Handlers are removed before disposal so the old instance can no longer raise events into
        /// this object. The property still points at it until it is replaced.
        /// </summary>
        protected void DisposePessoaHistorico()
        {
            if (PessoaHistoricoViewModel.IsNull())
            {
                return;
            }

            PessoaHistoricoViewModel.PropertyChanged -= PessoaHistoricoViewModelOnPropertyChanged;
            PessoaHistoricoViewModel.AlterouEnderecoEvent -= PessoaHistoricoViewModelOnAlterouEnderecoEvent;
            PessoaHistoricoViewModel.Dispose();
        }

        /// <summary>
        /// Only stores the value; nothing else in this class reads it.
        /// </summary>
        public void SetarTomador(TipoTomador tipoTomador)
        {
            TipoTomador = tipoTomador;
        }

        public TipoTomador TipoTomador { get; protected set; }
        /// <summary>
        /// Disposes the history view model before the base class.
        /// </summary>
        public override void Dispose()
        {
            DisposePessoaHistorico();
            base.Dispose();
        }
    }
}
