/*
 * Edits one BombaDto as a detail form. ProjectedAsViewModel copies the DTO into bindable
 * properties and builds the Lacres and Bicos child view models, and AtualizarDto writes the edited
 * values and the children's lists back into a BombaDto. The Fabricante is held twice: as the
 * selected PessoaDto in Pessoa and as the typed text in NomePessoa, and the setters of the two
 * keep each other in step. AtualizarDto and Dispose rely on TiposMedicao, Lacres and Bicos, which
 * ProjectedAsViewModel creates, so the projection has to run first.
 */
using Prism.Regions;
using System.Collections.Generic;
using Otus.Modulo.TanquesBombasBicos.Events;
using DevExpress.Mvvm;
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DataAnnotations = System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class BombaFichaManutencaoDetalhe : FichaManutencaoDetalheBase<BombaDto>
    {
        public BombaFichaManutencaoDetalhe(BombaDto baseDto) : base(baseDto)
        {
            // The command's can-execute is PodeRemoverImpressora, so removal is offered only while
            // the IsExactlyObject check against ImpressoraDto passes for the current printer.
            RemoverImpressoraCommand = new DelegateCommand(RemoverImpressora, PodeRemoverImpressora);
        }

        private void RemoverImpressora()
        {
            // Clearing puts an ImpressoraDtoNull placeholder in place of null, and AtualizarDto
            // then copies that placeholder into the DTO.
            Impressora = new MelriRa.Application.Main.Dto.Cadastros.Grupos.ImpressoraDtoNull();
        }

        private bool PodeRemoverImpressora()
        {
            return Impressora.IsExactlyObject<MelriRa.Application.Main.Dto.Cadastros.Grupos.ImpressoraDto>();
        }
         
        /// <summary>
        /// A new parameter is built on every read. It opens PessoaListaView, casts the picked item
        /// to PessoaDto and assigns it to Pessoa, which also refreshes NomePessoa, and
        /// ValidacaoPessoa checks the pick.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> PessoaCommandParameter => new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", p => Pessoa = (PessoaDto) p , ValidacaoPessoa);

        /// <summary>
        /// A pick passes only when its Fornecedor is not the FornecedorDtoNull placeholder;
        /// otherwise the given message applies, and the check is tied to
        /// TipoPessoaCadastro.Fornecedor.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoPessoa => new ValidateParameterPessoa<PessoaDto>(x => !x.Fornecedor.Is<FornecedorDtoNull>(),
                                                                                    "Selecione um cadastro do tipo 'Fornecedor'!",
                                                                                    TipoPessoaCadastro.Fornecedor);

        public ICommand PesquisarPessoaCommand => new DelegateCommand<ICommand>(PesquisarPessoa);
       
        /// <summary>
        /// This is a command handler, so it is async void. It searches the typed NomePessoa among
        /// Fornecedor records and writes a found person to Pessoa. It also passes a callback that
        /// runs the navegarCommand supplied by the view with whatever parameter it receives, using
        /// the same validation.
        /// </summary>
        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomePessoa, TipoPessoaCadastro.Fornecedor, pessoa => Pessoa = pessoa, parametro => navegarCommand.Execute(parametro), validacao: ValidacaoPessoa);          
        }
 
        /// <summary>
        /// This is Pessoa's change callback. A real person yields its Nome, while null or the
        /// PessoaDtoNull placeholder yields an empty string.
        /// </summary>
        private string ObterNomePessoa()
        {
            if (Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>())
                return Pessoa.Nome;

            return string.Empty;
        }

        /// <summary>
        /// This is NomePessoa's change callback. When the text is erased (null or empty), a
        /// previously selected person is replaced by PessoaDtoNull, so the Fabricante written by
        /// AtualizarDto matches the empty field. Non-empty edits leave Pessoa unchanged.
        /// </summary>
        private void RemoverPessoaQuandoNomeApagado()
        {
            if (NomePessoa.IsNullOrEmpty() && Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>())
                Pessoa = new PessoaDtoNull();
        }

        /// <summary>
        /// Returns NomePessoa only while a real person is selected. Text typed without picking it
        /// from the search therefore leaves this empty, and the Required rule reports that the text
        /// matches no record.
        /// </summary>
        [DataAnnotations.Required(AllowEmptyStrings = false,
         ErrorMessage = "Selecione o campo 'Fabricante' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public string PessoaSelecionada
        {
            get
            {
                if (Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>())
                    return NomePessoa;

                return string.Empty;
            }
        }

        public SelecaoCommandParameter<MelriRa.Application.Main.Dto.Cadastros.Grupos.ImpressoraDto> ImpressoraCommandParameter => new SelecaoCommandParameter<MelriRa.Application.Main.Dto.Cadastros.Grupos.ImpressoraDto>("ImpressoraListaView", impressora => Impressora = impressora , true);

        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O campo 'Número' deve ser maior que zero.")]
        public int Numero { get { return GetProperty(() => Numero); } set { SetProperty(() => Numero, value); } }

        [DataAnnotations.Required(AllowEmptyStrings = false,
          ErrorMessage = "O campo 'Número de série' é obrigatório.")]
        public string NumeroSerie { get { return GetProperty(() => NumeroSerie); } set { SetProperty(() => NumeroSerie, value); } }

        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            // Each Pessoa assignment also rewrites NomePessoa through ObterNomePessoa, so the
            // shown name follows the selection.
            set { SetProperty(() => Pessoa, value, () => NomePessoa = ObterNomePessoa()); }
        }

        [DataAnnotations.Required(AllowEmptyStrings = false,
          ErrorMessage = "O campo 'Fabricante' é obrigatório.")]
        public string NomePessoa
        {
            get
            {
                return GetProperty(() => NomePessoa);
            }
            // This callback pairs with the one on Pessoa. Erasing the name sets PessoaDtoNull, and
            // the Pessoa callback then derives an empty name again.
            set { SetProperty(() => NomePessoa, value, RemoverPessoaQuandoNomeApagado); }
        }

        [DataAnnotations.Required(AllowEmptyStrings = false,
         ErrorMessage = "O campo 'Modelo' é obrigatório.")]
        public string Modelo
        {
            get
            {
                return GetProperty(() => Modelo);
            }
            set { SetProperty(() => Modelo, value); }
        }

        public Lista<KeyValuePair<string, TipoMedicao>> TiposMedicao { get { return GetProperty(() => TiposMedicao); } set { SetProperty(() => TiposMedicao, value); } }

        [Valid]
        public LacresViewModel Lacres { get { return GetProperty(() => Lacres); } set { SetProperty(() => Lacres, value); } }

        [Valid]
        public BicosViewModel Bicos { get { return GetProperty(() => Bicos); } set { SetProperty(() => Bicos, value); } }

        public ImpressoraDto Impressora
        {
            get
            {
                return this.GetProperty(() => this.Impressora);
            }
            set
            {
                this.SetProperty(() => this.Impressora, value);
            }
        }

        public override void ProjectedAsViewModel()
        {
            // The list is filled from the HelperEnum.ObterParDeValores<TipoMedicao>() pairs and
            // positioned on the DTO's Tipo. This gives ItemSelecionado the value that AtualizarDto
            // reads back.
            TiposMedicao = new Lista<KeyValuePair<string, TipoMedicao>>();
            TiposMedicao.Adicionar(HelperEnum.ObterParDeValores<TipoMedicao>());
            TiposMedicao.Posicionar(x => x.Value == Dto.Tipo);

            Lacres = new LacresViewModel(Dto.Lacres);            
            // The handler is attached before the child projects itself, so changes raised during
            // that projection already reach this view model.
            Lacres.PropertyChanged += LacresOnPropertyChanged;
            Lacres.ProjectedAsViewModel();

            Bicos = new BicosViewModel(Dto.Bicos);            
            Bicos.PropertyChanged += BicosOnPropertyChanged;
            Bicos.ProjectedAsViewModel();

            Ativo = Dto.Ativo;
            Numero = Dto.Numero;
            NumeroSerie = Dto.NumeroSerie;
            // Assigning Pessoa also fills NomePessoa through the setter's callback, so NomePessoa
            // needs no separate assignment.
            Pessoa = Dto.Fabricante;
            Modelo = Dto.Modelo;
            Id = Dto.Id;
            Impressora = Dto.Impressora;
        }

        public string Id { get; set; }      

        /// <summary>
        /// Re-raises any change inside the child as a change of Lacres itself, so bindings on this
        /// view model read it again; BicosOnPropertyChanged does the same for Bicos.
        /// </summary>
        private void LacresOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Lacres);
        }

        private void BicosOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Bicos);
        }

        /// <summary>
        /// Writes the edited state only when dto is a BombaDto; null or any other type is left
        /// untouched. Tipo comes from the selected TiposMedicao entry. Lacres and Bicos each fill a
        /// fresh list passed by ref, and that list replaces the DTO's list before the base class
        /// runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var bombaDto = dto as BombaDto;

            if (bombaDto.IsNull())
                return;

            bombaDto.Ativo = Ativo;            
            bombaDto.Fabricante = Pessoa;
            bombaDto.Modelo = Modelo;
            bombaDto.Numero = Numero;
            bombaDto.NumeroSerie = NumeroSerie;
            bombaDto.Tipo = TiposMedicao.ItemSelecionado.Value;
            bombaDto.Id = Id;   
            bombaDto.Impressora = Impressora;

            var lacres = new List<LacreBombaDto>();
            Lacres.AtualizarDto(ref lacres);
            bombaDto.Lacres = lacres;
            
            var bicos = new List<BicoDto>();
            Bicos.AtualizarDto(ref bicos);
            bombaDto.Bicos = bicos;
            
            base.AtualizarDto(ref bombaDto);
        }

        public override void Dispose()
        {
            // Each child is unsubscribed before it is disposed, so it keeps no handler pointing
            // back here. The null checks cover a form that was never projected.
            if (Bicos.IsNotNull())
            {
                Bicos.PropertyChanged -= BicosOnPropertyChanged;
                Bicos.Dispose();
            }

            if (Lacres.IsNotNull())
            {
                Lacres.PropertyChanged -= LacresOnPropertyChanged;
                Lacres.Dispose();
            }
            
            base.Dispose();
        }

        public ICommand RemoverImpressoraCommand { get; set; }
    }
}
