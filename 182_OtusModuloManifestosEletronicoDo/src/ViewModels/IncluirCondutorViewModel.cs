/*
 * Drives the "include driver" screen for a manifest. The user fills Nome and Cpf by typing them or
 * by choosing a person from the person search. A person is accepted only if it has a CPF. The add
 * command appends a driver to the local Condutores list and clears both fields. The list is seeded
 * from the manifest's existing drivers when the view model is projected, and
 * IncluirCondutorFichaViewModel reads the fields through ObterCondutorDto.
 */
namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    #region Using

    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Infraestrutura.Commands;
    using Infraestrutura.ViewModels;

    #endregion

    public class IncluirCondutorViewModel : ViewModelDtoBase<ManifestoEletronicoDocumentoFiscalDto>, IViewModelPrincipal
    {
        #region Constructors

        /// <summary>
        /// This constructor leaves AdicionarCommand unset.
        /// </summary>
        public IncluirCondutorViewModel()
        {            
        }

        public IncluirCondutorViewModel(ManifestoEletronicoDocumentoFiscalDto dto) : base(dto)
        {
            AdicionarCommand = new DelegateCommand(
                AdicionarCondutor, PodeAdicionarCondutor);
        }

        #endregion

        #region Propriedades
        
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CPF' é obrigatório.")]
        public string Cpf
        {
            get { return GetProperty(() => Cpf); }
            set { SetProperty(() => Cpf, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Nome' é obrigatório.")]
        public string Nome
        {
            get { return GetProperty(() => Nome); }
            set { SetProperty(() => Nome, value); }
        }

        /// <summary>
        /// Both fields must be non-empty; whitespace-only values still pass this check.
        /// </summary>
        private bool PodeAdicionarCondutor()
        {
            return !string.IsNullOrEmpty(Cpf) && !string.IsNullOrEmpty(Nome);
        }

        private void AdicionarCondutor()
        {
            Condutores.Adicionar(new CondutorDto()
            {
                Nome = Nome,
                Documento = Cpf
            });
            // The fields are cleared after adding, so the next driver starts from blank fields and
            // the command turns unavailable until both are filled again.
            Nome = string.Empty;
            Cpf = string.Empty;
        }

        public ISelecaoCommandParameter CondutorCommandParameter
        {
            // A new parameter object is built on each read; it opens "PessoaListaView" and routes
            // the chosen person to SelecionouCondutor after ValidacaoCondutor.
            get { return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouCondutor, ValidacaoCondutor); }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoCondutor
        {
            get
            {
                // Rejects people whose Cpf is blank or whitespace and shows "Selecione uma pessoa
                // com CPF!"; every registration type may be searched.
                return new ValidateParameterPessoa<PessoaDto>(
                    x => !string.IsNullOrWhiteSpace(x.Cpf), "Selecione uma pessoa com CPF!", TipoPessoaCadastro.Todos);
            }
        }

        private void SelecionouCondutor(PessoaDto pessoaDto)
        {
            Nome = pessoaDto.Nome;
            // Takes the formatted CPF/CNPJ text, not the raw Cpf field checked by the validator.
            Cpf = pessoaDto.CpfCnpjFormatado;
        }

        public ICommand PesquisarCondutorCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarCondutor); }
        }

        /// <summary>
        /// This is async void, so the command's caller cannot await it. The typed Nome is the
        /// search term, and navigation runs through the command passed in from the view.
        /// </summary>
        private async void PesquisarCondutor(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(
                Nome, TipoPessoaCadastro.Todos, destino: SelecionouCondutor, execute: parametro => navegarCommand.Execute(parametro),
                validate: ValidacaoCondutor);
        }

        public Lista<CondutorDto> Condutores { get; set; }

        #endregion

        public override void ProjectedAsViewModel()
        {
            // Condutores stays null until this projection runs. After it runs, it holds the
            // drivers already on the manifest.
            Condutores = new Lista<CondutorDto>();
            Condutores.Adicionar(Dto.Condutores);
        }

        public CondutorDto ObterCondutorDto()
        {
            return new CondutorDto()
            {
                Nome = Nome,
                Documento = Cpf
            };
        }

        public IFormulario CriarFormulario()
        {
            return new IncluirCondutorFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Condutores";
        }

        public string ToTituloFicha()
        {
            return "Condutor";
        }

        public ICommand AdicionarCommand { get; set; }
    }
}
