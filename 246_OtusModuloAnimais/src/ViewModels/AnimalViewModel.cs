/*
 * A view model for one animal record, built on the DevExpress Mvvm property store: each property
 * is read and written through GetProperty/SetProperty. Most setters pass a ProjetarAlteracao
 * callback that copies the new value straight into Dto, so Dto follows edits as they happen, and
 * AtualizarDto later copies every field into a given AnimalDto. ProjectedAsViewModel fills the
 * properties and the species, race and sex lists from Dto. The selection handlers of the species
 * and race lists write the chosen item back into Dto. The owner is chosen by list or by name
 * search, and only non-reserved clients are accepted.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels
{
    public class AnimalViewModel : ViewModelAtivoBase<AnimalDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Assigned only by the third constructor; SetarAnimalEdicao and CriarFormulario both call
        /// through it.
        /// </summary>
        public readonly IWService _service;

        public AnimalViewModel()
        {
        }

        public AnimalViewModel(AnimalDto dto)
            : base(dto)
        {
        }

        public AnimalViewModel(AnimalDto dto, IWService service)
            : base(dto)
        {
            _service = service;

            // The two remove commands are created only in this constructor.
            RemoverEspecieAnimalCommand = new DelegateCommand(RemoverEspecieAnimal);
            RemoverRacaAnimalCommand = new DelegateCommand(RemoverRacaAnimal);

            // For a Dto that is not transient, the service is told at once that this animal is
            // being edited.
            if (!Dto.IsTransient())
            {
                SetarAnimalEdicao();
            }
        }

        public DelegateCommand RemoverEspecieAnimalCommand { get; set; }
        public DelegateCommand RemoverRacaAnimalCommand { get; set; }

        #region Propriedades

        #region Animal

        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Nome' é obrigatório.")]
        public string Nome { get { return GetProperty(() => Nome); } set { SetProperty(() => Nome, value, ProjetarAlteracaoNome); } }

        /// <summary>
        /// Shows the microchip only when there is an age, for example "Rex - 2 anos - Microchip
        /// 123"; with no birth date it is just the name.
        /// </summary>
        public string NomeIdadeToText
        {
            get
            {
                if (!Idade.IsNullOrEmpty())
                {
                    if (!Microchip.IsNullOrEmpty())
                    {
                        return String.Format("{0} - {1} - Microchip {2}", Nome, Idade, Microchip);
                    }

                    return String.Format("{0} - {1}", Nome, Idade);
                }
                else
                {
                    return Nome;
                }
            }
        }

        public virtual string Idade
        {
            get
            {
                if (!DataNascimento.HasValue)
                {
                    return String.Empty;
                }

                // Whole months are counted, then reduced by one when today's day of month is
                // before the birth day. Born on the 20th, checked on the 10th of the same month
                // three years later: 36 - 1 = 35 months, 35 / 12 = 2, giving "2 anos".
                var dataInicio = DataNascimento.Value;
                var dataLimite = DateTime.Today;

                int meses = (dataLimite.Year - dataInicio.Year) * 12 + (dataLimite.Month - dataInicio.Month);
                if (dataLimite.Day < dataInicio.Day) meses--;

                if (meses < 1)
                {
                    // Under one month the exact day difference is used. A future birth date also
                    // lands here and gives a negative day count.
                    var dias = (dataLimite - dataInicio).Days;

                    return (dias != 1) ? dias + " dias" : "1 dia";
                }

                // From 1 to 11 months the text is in months, with "1 mês" as the singular.
                if (meses < 12)
                {
                    return (meses != 1) ? meses + " meses" : "1 mês";
                }

                var anos = meses / 12;

                return (anos != 1) ? anos + " anos" : "1 ano";
            }
        }

        [System.ComponentModel.DataAnnotations.CustomValidation(typeof(AnimalViewModel), "ValidarDataValidade", ErrorMessage = "A 'Data de nascimento' não pode ser maior que a data atual.")]
        public DateTime? DataNascimento { get { return GetProperty(() => DataNascimento); } set { SetProperty(() => DataNascimento, value, ProjetarAlteracaoDataNascimento); } }

        /// <summary>
        /// Passes when the value's date is today or earlier, comparing dates only, so any time of
        /// day on today's date is accepted.
        /// </summary>
        public static System.ComponentModel.DataAnnotations.ValidationResult ValidarDataValidade(object value, System.ComponentModel.DataAnnotations.ValidationContext context)
        {
            if (HelperDate.TryToDateTime(value).Date <= DateTime.Now.Date)
            {
                return System.ComponentModel.DataAnnotations.ValidationResult.Success;
            }

            return new System.ComponentModel.DataAnnotations.ValidationResult(string.Empty);
        }

        public ISelecaoCommandParameter PessoaCommandParameter
        {
            get
            {
                // A new parameter is built on every read. It pairs the person list view with the
                // same selection callback and validation that the name search uses.
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouPessoa, ValidacaoPessoa);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoPessoa
        {
            get
            {
                // Accepts only a person whose Cliente is exactly a ClienteDto and who is not the
                // system's reserved consumer; any other pick shows the given message.
                return new ValidateParameterPessoa<PessoaDto>
                (
                    pessoaDto => pessoaDto.Cliente.IsExactlyObject<ClienteDto>()
                                 && !pessoaDto.ConsumidorReservadoSistema,
                    "Selecione um cadastro do tipo 'Cliente'!",
                    TipoPessoaCadastro.AmbosComStatus,
                    HorizontalAlignment.Center
                );
            }
        }

        private void SelecionouPessoa(PessoaDto pessoaDto)
        {
            // The phone falls back from the main number to the WhatsApp number, then to empty.
            var telefone = !String.IsNullOrEmpty(pessoaDto.TelefonePrincipal.Numero) ? pessoaDto.TelefonePrincipal.Numero : !String.IsNullOrEmpty(pessoaDto.TelefoneWhatsApp.Numero) ? pessoaDto.TelefoneWhatsApp.Numero : String.Empty;

            // Pessoa is set first because its callback also rewrites PessoaNome and
            // Dto.Proprietario.
            Pessoa = pessoaDto;
            Telefone = telefone;
        }

        public ICommand PesquisarPessoaCommand
        {
            get
            {
                return new DelegateCommand<ICommand>(PesquisarPessoa);
            }
        }

        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            // Searches by the typed PessoaNome with the same filter, callback and validation as
            // the list. The given navigation command is run with whatever parameter the search
            // hands back.
            await PesquisaPessoa.ExecutarAsync(PessoaNome, TipoPessoaCadastro.AmbosComStatus, SelecionouPessoa, parametro => navegarCommand.Execute(parametro), true, ValidacaoPessoa);
        }

        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Pessoa' é obrigatório.")]
        public string PessoaNome
        {
            get { return GetProperty(() => PessoaNome); }
            set
            {
                // After each change, a cleared name may drop the linked person.
                SetProperty(() => PessoaNome, value, RemoverPessoaQuandoNomeApagado);
            }
        }

        /// <summary>
        /// The IsNot check stops the placeholder from being replaced by a new placeholder.
        /// </summary>
        private void RemoverPessoaQuandoNomeApagado()
        {
            //Codigo para ja limpar o vinculo do animal com a pessoa quando o nome da pessoa estiver vazio
            //limpa todo o Pessoa
            if (PessoaNome.IsNullOrEmpty() && Pessoa.IsNotNull() && Pessoa.IsNot<PessoaDtoNull>())
            {
                // Assigning the placeholder runs ProjetarAlteracaoPessoa, so Dto.Proprietario is
                // cleared too.
                Pessoa = new PessoaDtoNull();
            }
        }

        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o campo 'Proprietario' pela pesquisa: o texto digitado nao corresponde a um cadastro.")]
        public string PessoaSelecionada
        {
            // Empty whenever no real person is linked, so a name that was typed but never resolved
            // to a record fails the Required check above.
            get
            {
                if (Pessoa.IsNot<PessoaDtoNull>() && !Pessoa.IsNull())
                {
                    return PessoaNome;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Null and the PessoaDtoNull placeholder both count as "no person".
        /// </summary>
        private string ObterPessoaNome()
        {
            if (Pessoa.Is<PessoaDtoNull>() || Pessoa.IsNull()) return String.Empty;
            return Pessoa.Nome;
        }

        public PessoaDto Pessoa { get { return GetProperty(() => Pessoa); } set { SetProperty(() => Pessoa, value, ProjetarAlteracaoPessoa); } }

        public string Telefone { get { return GetProperty(() => Telefone); } set { SetProperty(() => Telefone, value, ProjetarAlteracaoTelefone); } }

        public string Microchip { get { return GetProperty(() => Microchip); } set { SetProperty(() => Microchip, value, ProjetarAlteracaoMicrochip); } }

        public string Observacao { get { return GetProperty(() => Observacao); } set { SetProperty(() => Observacao, value, ProjetarAlteracaoObservacao); } }

        #region Imagem

        /// <summary>
        /// This setter has no callback, so the image reaches Dto only when AtualizarDto compresses
        /// it.
        /// </summary>
        public BitmapSource Imagem { get { return GetProperty(() => Imagem); } set { SetProperty(() => Imagem, value); } }

        public bool PossuiImagem { get { return Imagem.IsNotNull(); } }

        #endregion

        #region Especies e Raças

        #region Especie

        public EspecieAnimalDto EspecieAnimal { get { return GetProperty(() => EspecieAnimal); } set { SetProperty(() => EspecieAnimal, value); } }

        public Lista<EspecieAnimalDto> EspeciesAnimais { get { return GetProperty(() => EspeciesAnimais); } set { SetProperty(() => EspeciesAnimais, value); } }

        /// <summary>
        /// Selecting the placeholder clears the species; the handler attached in
        /// ProjetarEspeciesAnimais maps the selection into Dto.EspecieAnimal.
        /// </summary>
        private void RemoverEspecieAnimal()
        {
            EspeciesAnimais.ItemSelecionado = new EspecieAnimalDtoNull();
        }

        #endregion

        #region Raça

        public RacaAnimalDto RacaAnimal { get { return GetProperty(() => RacaAnimal); } set { SetProperty(() => RacaAnimal, value); } }

        public Lista<RacaAnimalDto> RacasAnimais { get { return GetProperty(() => RacasAnimais); } set { SetProperty(() => RacasAnimais, value); } }

        private void RemoverRacaAnimal()
        {
            RacasAnimais.ItemSelecionado = new RacaAnimalDtoNull();
        }

        #endregion

        #endregion

        public Lista<System.Collections.Generic.KeyValuePair<string, GeneroAnimal>> Sexo { get { return GetProperty(() => Sexo); } set { SetProperty(() => Sexo, value); } }

        public bool Vivo { get { return GetProperty(() => Vivo); } set { SetProperty(() => Vivo, value, ProjetarAlteracaoVivo); } }

        public bool Castrado { get { return GetProperty(() => Castrado); } set { SetProperty(() => Castrado, value, ProjetarAlteracaoCastrado); } }

        public SelecaoCommandParameter<EspecieAnimalDto> EspecieAnimalCommandParameter
        {
            get
            {
                // A chosen species is added only if its Id is not already listed and is then
                // selected, so picking the same species twice leaves one entry.
                return new SelecaoCommandParameter<EspecieAnimalDto>("EspecieAnimalListaView",
                    especie =>
                    {
                        if (!EspeciesAnimais.Existe(x => x.Id.Equals(especie.Id)))
                        {
                            EspeciesAnimais.Adicionar(especie);
                        }
                        EspeciesAnimais.Posicionar(x => x.Id.Equals(especie.Id));
                    }, true);
            }
        }

        public SelecaoCommandParameter<RacaAnimalDto> RacaAnimalCommandParameter
        {
            get
            {
                // Same add-if-missing, then select-by-Id logic as for species.
                return new SelecaoCommandParameter<RacaAnimalDto>("RacaAnimalListaView",
                raca =>
                {
                    if (!RacasAnimais.Existe(x => x.Id.Equals(raca.Id)))
                    {
                        RacasAnimais.Adicionar(raca);
                    }
                    RacasAnimais.Posicionar(x => x.Id.Equals(raca.Id));
                }, true);
            }
        }
        #endregion

        #endregion

        public override void ProjectedAsViewModel()
        {
            // The setters below run their ProjetarAlteracao callbacks, which write the same values
            // back into Dto as they are loaded.
            Ativo = Dto.Ativo;
            Nome = Dto.Nome;
            Imagem = HelperImage.Decompress(Dto.Imagem).ToBitmapSource();
            // DateTime.MinValue in the Dto means "no birth date" and is shown as null;
            // AtualizarDto and ProjetarAlteracaoDataNascimento turn null back into MinValue.
            DataNascimento = Dto.DataNascimento == DateTime.MinValue ? (DateTime?)null : Dto.DataNascimento;
            Pessoa = Dto.Proprietario;
            Telefone = Dto.Telefone;
            Microchip = Dto.Microchip;
            Observacao = Dto.Observacao;
            ProjetarEspeciesAnimais();
            ProjetarRacasAnimais();
            // The sex list is rebuilt from every value/label pair of GeneroAnimal, then positioned
            // on the Dto's value.
            Sexo = new Lista<System.Collections.Generic.KeyValuePair<string, GeneroAnimal>>();
            Sexo.Adicionar(HelperEnum.ObterParDeValores<GeneroAnimal>());
            Sexo.Posicionar(x => x.Value.Equals(this.Dto.Sexo));
            Vivo = Dto.Vivo;
            Castrado = Dto.Castrado;

            // Raised last, after every property has its loaded value.
            OnAtivouEvent(Ativo);
        }

        public void SetarAnimalEdicao()
        {
            // Sends the Dto's Id through the service channel.
            _service.Canal<IAnimalModuleService>(service => service.SetarAnimalEdicao(Dto.Id));
        }


        private void ProjetarEspeciesAnimais()
        {
            // A new list is created on each projection, and the handler is attached to that new
            // list only.
            EspeciesAnimais = new Lista<EspecieAnimalDto>();
            EspeciesAnimais.Adicionar(Dto.EspeciesAnimais);
            // Subscribed before the initial selection, so selecting the placeholder below also
            // goes through the handler into Dto.
            EspeciesAnimais.AlterouItemSelecionadoEvent += EspeciesAnimaisOnAlterouItemSelecionadoEvent;

            if (Dto.EspecieAnimal.Is<EspecieAnimalDtoNull>())
            {
                EspeciesAnimais.ItemSelecionado = new EspecieAnimalDtoNull();
                return;
            }

            EspeciesAnimais.Posicionar(x => x.Id.Equals(this.Dto.EspecieAnimal.Id));
        }

        private void EspeciesAnimaisOnAlterouItemSelecionadoEvent(object sender, EspecieAnimalDto especieAnimalDto)
        {
            // A null selection is stored as the placeholder, so Dto.EspecieAnimal is never set to
            // null here.
            Dto.EspecieAnimal = especieAnimalDto.IsNullUse(new EspecieAnimalDtoNull());
        }

        private void ProjetarRacasAnimais()
        {
            RacasAnimais = new Lista<RacaAnimalDto>();
            RacasAnimais.Adicionar(Dto.RacasAnimais);
            RacasAnimais.AlterouItemSelecionadoEvent += RacasAnimaisOnAlterouItemSelecionadoEvent;

            if (Dto.RacaAnimal.Is<RacaAnimalDtoNull>())
            {
                RacasAnimais.ItemSelecionado = new RacaAnimalDtoNull();
                return;
            }

            RacasAnimais.Posicionar(x => x.Id.Equals(this.Dto.RacaAnimal.Id));
        }

        private void RacasAnimaisOnAlterouItemSelecionadoEvent(object sender, RacaAnimalDto racaAnimalDto)
        {
            // Same null-to-placeholder mapping as for species.
            Dto.RacaAnimal = racaAnimalDto.IsNullUse(new RacaAnimalDtoNull());
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A dto that is not an AnimalDto is left untouched and base.AtualizarDto is not
            // called.
            var AnimalDto = dto as AnimalDto;

            if (AnimalDto == null)
                return;

            AnimalDto.Ativo = Ativo;
            AnimalDto.Nome = Nome;
            AnimalDto.Proprietario = Pessoa;
            AnimalDto.DataNascimento = DataNascimento ?? DateTime.MinValue;
            AnimalDto.Microchip = Microchip;
            AnimalDto.Observacao = Observacao;
            // The image is compressed here because its setter does not project it.
            AnimalDto.Imagem = HelperImage.Compress(Imagem);
            AnimalDto.Sexo = Sexo.ItemSelecionado.Value;
            // A null selection is stored as the placeholder, as the selection handlers also do.
            AnimalDto.EspecieAnimal = EspeciesAnimais.ItemSelecionado.IsNullUse(new EspecieAnimalDtoNull());
            AnimalDto.RacaAnimal = RacasAnimais.ItemSelecionado.IsNullUse(new RacaAnimalDtoNull());
            AnimalDto.Vivo = Vivo;
            AnimalDto.Castrado = Castrado;
            // Edicao is always cleared when the Dto is filled from the view.
            AnimalDto.Edicao = false;

            base.AtualizarDto(ref AnimalDto);
        }

        #region IViewModelPrincipal

        public IFormulario CriarFormulario()
        {
            // The form gets the current Dto and a ficha view model that shares this instance's
            // service.
            return new AnimalFormulario(Dto, new AnimalFichaAtualizarViewModel(_service));
        }

        public bool Selecionado { get { return GetProperty(() => Selecionado); } set { SetProperty(() => Selecionado, value); } }

        public void Selecionar()
        {
            // Each call flips the selection state.
            Selecionado = !Selecionado;
        }

        #endregion

        /// <summary>
        /// Both the list title and the ficha title are the fixed text "Pet".
        /// </summary>
        public string ToTituloLista()
        {
            return "Pet";
        }

        public string ToTituloFicha()
        {
            return "Pet";
        }


        #region Projetar alterações do aviewmodel para o dto

        /// <summary>
        /// Each method below runs from its property's setter and copies that one value into Dto.
        /// </summary>
        private void ProjetarAlteracaoNome()
        {
            this.Dto.Nome = Nome;
        }

        private void ProjetarAlteracaoDataNascimento()
        {
            // Null is stored as DateTime.MinValue, the same "no date" value ProjectedAsViewModel
            // reads back as null.
            Dto.DataNascimento = DataNascimento ?? DateTime.MinValue;
        }

        private void ProjetarAlteracaoPessoa()
        {
            this.Dto.Proprietario = Pessoa;
            // For null or the placeholder the name becomes empty. That change then goes through
            // RemoverPessoaQuandoNomeApagado, which replaces a remaining real person with the
            // placeholder.
            PessoaNome = ObterPessoaNome();
        }

        private void ProjetarAlteracaoTelefone()
        {
            this.Dto.Telefone = Telefone;
        }

        private void ProjetarAlteracaoMicrochip()
        {
            this.Dto.Microchip = Microchip;
        }

        private void ProjetarAlteracaoObservacao()
        {
            this.Dto.Observacao = Observacao;
        }

        private void ProjetarAlteracaoSexo()
        {
            this.Dto.Sexo = Dto.IsTransient() ? Sexo.ItemSelecionado.Value : this.Dto.Sexo;
        }

        private void ProjetarAlteracaoVivo()
        {
            this.Dto.Vivo = Vivo;
        }

        private void ProjetarAlteracaoCastrado()
        {
            this.Dto.Castrado = Castrado;
        }

        #endregion
    }
}
