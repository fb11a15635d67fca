/*
 * Exposes the Fisica part of a person DTO as bindable properties for editing. The constructor
 * takes that DTO from the owning TipoFisicaViewModel and creates the commands.
 * ProjectedAsViewModel copies the DTO fields in and builds the combo box models and the
 * authorized-person list, and AtualizarDto writes the edited values back into a PessoaDto.
 * Generos, Deficiencia and PessoasAutorizadas are assigned only in ProjectedAsViewModel, so
 * AtualizarDto, TemDeficiencia and Dispose rely on it having run first. Valido and Pendencies
 * enforce one Genero rule, event handlers re-raise the dependent properties, and Dispose detaches
 * those handlers.
 */
using System;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Profissoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Deficiencias;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Generos;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Fisicas
{
    public class FisicaViewModel : ViewModelDtoBase<FisicaDto>
    {
        #region Fields

        /// <summary>
        /// Owning view model; it is read for its Paciente, both to subscribe to selection changes
        /// and to evaluate Valido.
        /// </summary>
        protected TipoFisicaViewModel TipoFisicaViewModel;

        #endregion

        #region Construtores

        /// <summary>
        /// The base receives tipoFisicaViewModel.Dto.Fisica, so a null argument throws before the
        /// constructor body runs.
        /// </summary>
        public FisicaViewModel(TipoFisicaViewModel tipoFisicaViewModel)
            : base(tipoFisicaViewModel.Dto.Fisica)
        {
            TipoFisicaViewModel = tipoFisicaViewModel;

            // The handler is attached only when IsFarmacia or IsOtica is set, and Dispose checks
            // the same condition before detaching it.
            if (DadosSistema.IsFarmacia || DadosSistema.IsOtica)
            {
                TipoFisicaViewModel.Paciente.SelecionouEvent += PacienteOnSelecionouEvent;
            }

            RemoverNaturalidadeCommand = new DelegateCommand(RemoverNaturalidade);
            RemoverNacionalidadeCommand = new DelegateCommand(RemoverNacionalidade);
            RemoverProfissaoCommand = new DelegateCommand(RemoverProfissao);

            // PodeAdicionar acts as the can-execute check, so the command stays disabled while its
            // string parameter is blank.
            AdicionarCommand = new DelegateCommand<string>(Adicionar, PodeAdicionar, true);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Invoga as propriedades dependentes
        /// </summary>
        private void PacienteOnSelecionouEvent(object sender, EventArgs eventArgs)
        {
            // Valido reads Paciente.Selecionado, so a change of Paciente selection must re-raise
            // it for the bindings and Pendencies to update.
            RaisePropertyChanged(() => Valido);
        }

        #endregion

        #region Propriedades

        #region Profissão

        /// <summary>
        /// Each read builds a new parameter that names the list view to open and a callback that
        /// stores the chosen ProfissaoDto in Profissao.
        /// </summary>
        public virtual SelecaoCommandParameter<ProfissaoDto> ProfissaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<ProfissaoDto>("ProfissaoListaView",
                    profissao => Profissao = profissao);
            }
        }

        #endregion

        #region Naturalidade

        /// <summary>
        /// The callback goes through the protected Naturalidade setter, which also refreshes
        /// NaturalidadeDescricao.
        /// </summary>
        public virtual SelecaoCommandParameter<MunicipioDto> NaturalidadeCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView",
                    naturalidade => Naturalidade = naturalidade);
            }
        }

        #endregion

        #region Nacionalidade

        /// <summary>
        /// The callback assigns through the protected Nacionalidade setter, so
        /// NacionalidadeDescricao is recomputed.
        /// </summary>
        public virtual SelecaoCommandParameter<PaisDto> NacionalidadeCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PaisDto>("PaisListaView", (PaisDto paisDto) => { Nacionalidade = paisDto; });
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// Remove a profissão
        /// </summary>
        private void RemoverProfissao()
        {
            // Assigns a ProfissaoDtoNull instance instead of null, so AtualizarDto writes that
            // object into the DTO.
            Profissao = new ProfissaoDtoNull();
        }

        /// <summary>
        /// Adiciona a pessoa autorizada
        /// </summary>
        private void Adicionar(string descricao)
        {
            // Each new item gets Remover as its removal callback, the same as the items loaded in
            // ProjectedAsViewModel.
            PessoasAutorizadas.Adicionar(ObterPessoaAutorizadaViewModel(descricao));

            //reset form
            Descricao = string.Empty;
        }

        /// <summary>
        /// Valida se a pessoa autorizada pode ser adicionada
        /// </summary>
        private bool PodeAdicionar(string descricao)
        {
            // Null, empty or whitespace-only text such as "  " returns false and disables
            // AdicionarCommand.
            return !string.IsNullOrWhiteSpace(descricao);
        }

        /// <summary>
        /// Remove a naturalidade
        /// </summary>
        private void RemoverNaturalidade()
        {
            // A MunicipioDtoNull makes the Naturalidade setter's callback set
            // NaturalidadeDescricao to an empty string.
            Naturalidade = new MunicipioDtoNull();
        }

        /// <summary>
        /// Remove a nacionalidade
        /// </summary>
        private void RemoverNacionalidade()
        {
            // A PaisDtoNull makes the Nacionalidade setter's callback set NacionalidadeDescricao
            // to an empty string.
            Nacionalidade = new PaisDtoNull();
        }

        #endregion

        #region Gerais

        /// <summary>
        /// Nome do Pai
        /// </summary>
        public string NomePai
        {
            get { return GetProperty(() => NomePai); }
            set { SetProperty(() => NomePai, value); }
        }

        /// <summary>
        /// Nome da Mãe
        /// </summary>
        public string NomeMae
        {
            get { return GetProperty(() => NomeMae); }
            set { SetProperty(() => NomeMae, value); }
        }

        /// <summary>
        /// Apelido
        /// </summary>
        public string Apelido
        {
            get { return GetProperty(() => Apelido); }
            set { SetProperty(() => Apelido, value); }
        }

        /// <summary>
        /// Cônjuge
        /// </summary>
        public string Conjuge
        {
            get { return GetProperty(() => Conjuge); }
            set { SetProperty(() => Conjuge, value); }
        }

        /// <summary>
        /// Data de Nascimento
        /// </summary>
        public DateTime? DataNascimento
        {
            get { return GetProperty(() => DataNascimento); }
            set { SetProperty(() => DataNascimento, value); }
        }

        /// <summary>
        /// Profissão
        /// </summary>
        public ProfissaoDto Profissao
        {
            get { return GetProperty(() => Profissao); }
            set { SetProperty(() => Profissao, value); }
        }

        /// <summary>
        /// Naturalidade
        /// </summary>
        public string NaturalidadeDescricao
        {
            get { return GetProperty(() => NaturalidadeDescricao); }
            set { SetProperty(() => NaturalidadeDescricao, value); }
        }

        public MunicipioDto Naturalidade
        {
            get { return GetProperty(() => Naturalidade); }
            protected set
            {
                // The third argument is a change callback that rebuilds the description from the
                // new value: an empty string for a MunicipioDtoNull, otherwise Nome and UF.Sigla
                // joined by " - ", e.g. Nome "A" with Sigla "B" gives "A - B".
                SetProperty(() => Naturalidade,
                    value,
                    () =>
                        NaturalidadeDescricao = HelperObject.Is<MunicipioDtoNull>(Naturalidade)
                            ? string.Empty
                            : string.Format("{0} - {1}", Naturalidade.Nome, Naturalidade.UF.Sigla));
            }
        }

        /// <summary>
        /// Nacionalidade
        /// </summary>
        public string NacionalidadeDescricao
        {
            get { return GetProperty(() => NacionalidadeDescricao); }
            set { SetProperty(() => NacionalidadeDescricao, value); }
        }

        public PaisDto Nacionalidade
        {
            get { return GetProperty(() => Nacionalidade); }
            protected set
            {
                // The change callback sets NacionalidadeDescricao to an empty string for a
                // PaisDtoNull, otherwise to Nacionalidade.Nome.
                SetProperty(() => Nacionalidade,
                    value,
                    () =>
                        NacionalidadeDescricao = HelperObject.Is<PaisDtoNull>(Nacionalidade)
                            ? string.Empty
                            : string.Format("{0}", Nacionalidade.Nome));
            }
        }

        /// <summary>
        /// Gênero
        /// </summary>
        public GeneroViewComboBoxModel Generos
        {
            get { return GetProperty(() => Generos); }
            set { SetProperty(() => Generos, value); }
        }

        /// <summary>
        /// Raca
        /// </summary>
        public RacasViewComboBoxModel Racas
        {
            get { return GetProperty(() => Racas); }
            set { SetProperty(() => Racas, value); }
        }

        /// <summary>
        /// Deficiencia
        /// </summary>
        public DeficienciaViewComboBoxModel Deficiencia
        {
            get { return GetProperty(() => Deficiencia); }
            set { SetProperty(() => Deficiencia, value); }
        }

        /// <summary>
        /// OpcoesDeficiencia
        /// </summary>
        public OpcoesDeficienciaViewComboBoxModel OpcoesDeficiencia
        {
            get { return GetProperty(() => OpcoesDeficiencia); }
            set { SetProperty(() => OpcoesDeficiencia, value); }
        }

        #endregion

        #region Pessoa Autorizada

        /// <summary>
        /// Descricao
        /// </summary>
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        /// <summary>
        /// Pessoas Autorizadas
        /// </summary>
        public Lista<PessoaAutorizadaViewModel> PessoasAutorizadas
        {
            get { return GetProperty(() => PessoasAutorizadas); }
            set { SetProperty(() => PessoasAutorizadas, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// RemoverNaturalidadeCommand
        /// </summary>
        public DelegateCommand RemoverNaturalidadeCommand { get; set; }

        /// <summary>
        /// RemoverNacionalidadeCommand
        /// </summary>
        public DelegateCommand RemoverNacionalidadeCommand { get; set; }

        /// <summary>
        /// RemoverProfissaoCommand
        /// </summary>
        public DelegateCommand RemoverProfissaoCommand { get; set; }

        #endregion

        #endregion

        #region Métodos

        /// <summary>
        /// Copies every Fisica field from Dto into the bindable properties and creates new combo
        /// box models and a new PessoasAutorizadas list each time it runs.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            //Gerais
            NomePai = Dto.NomePai;
            NomeMae = Dto.NomeMae;
            Apelido = Dto.Apelido;
            Conjuge = Dto.Conjuge;
            // DateTime.MinValue in the DTO means no date and becomes null; AtualizarDto maps null
            // back to DateTime.MinValue.
            DataNascimento = Dto.DataNascimento == DateTime.MinValue ? null : new DateTime?(Dto.DataNascimento);

            Generos = new GeneroViewComboBoxModel(Dto.Genero);
            // Gender changes re-raise Valido; Dispose detaches this handler.
            Generos.AlterouItemSelecionadoEvent += GeneroOnAlterouItemSelecionadoEvent;

            Racas = new RacasViewComboBoxModel(Dto.Raca);

            Deficiencia = new DeficienciaViewComboBoxModel(Dto.Deficiencia);
            // Deficiencia changes re-raise TemDeficiencia; Dispose detaches this handler.
            Deficiencia.AlterouItemSelecionadoEvent += DeficienciaOnAlterouItemSelecionadoEvent;

            OpcoesDeficiencia = new OpcoesDeficienciaViewComboBoxModel(Dto.OpcaoDeficiencia);

            // Assigning Naturalidade and Nacionalidade through their setters also fills the two
            // description properties.
            Naturalidade = Dto.Naturalidade;
            Nacionalidade = Dto.Nacionalidade;
            Profissao = Dto.Profissao;

            //Pessoa Autorizada
            PessoasAutorizadas = new Lista<PessoaAutorizadaViewModel>();
            // Each stored description string becomes an item bound to Remover.
            PessoasAutorizadas.Adicionar(Dto.PessoasAutorizadas.Select(ObterPessoaAutorizadaViewModel));
        }

        /// <summary>
        /// Criar o PessoaAutorizadaViewModel
        /// </summary>
        private PessoaAutorizadaViewModel ObterPessoaAutorizadaViewModel(string descricao)
        {
            // The item's RemoverCommand calls Remover with the command parameter.
            return new PessoaAutorizadaViewModel(descricao, Remover);
        }

        /// <summary>
        /// Remove a pessoa autorizada
        /// </summary>
        private void Remover(object pessoaAutorizadaViewModel)
        {
            // The `as` cast passes null to Lista.Remover when the parameter is not a
            // PessoaAutorizadaViewModel.
            PessoasAutorizadas.Remover(pessoaAutorizadaViewModel as PessoaAutorizadaViewModel);
        }

        /// <summary>
        /// Dispara ao selecionar um item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="genero"></param>
        private void GeneroOnAlterouItemSelecionadoEvent(object sender, Genero genero)
        {
            // Valido depends on Generos.ItemSelecionado, so each gender change re-raises it.
            RaisePropertyChanged(() => Valido);
        }

        /// <summary>
        /// Dispara ao selecionar um item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="deficiencia"></param>
        private void DeficienciaOnAlterouItemSelecionadoEvent(object sender, Deficiencia deficiencia)
        {
            // TemDeficiencia reads Deficiencia.ItemSelecionado, so each selection change re-raises
            // it.
            RaisePropertyChanged(() => TemDeficiencia);
        }

        #endregion

        #region Commands

        public ICommand AdicionarCommand { get; set; }

        #endregion

        #region Atualizar

        /// <summary>
        /// Acts only when dto is a PessoaDto; for any other type it returns early and leaves dto
        /// and the base update untouched.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var pessoaDto = dto as PessoaDto;

            if (HelperObject.IsNull(pessoaDto))
            {
                return;
            }

            pessoaDto.Fisica.NomePai = NomePai;
            pessoaDto.Fisica.NomeMae = NomeMae;
            pessoaDto.Fisica.Apelido = Apelido;
            pessoaDto.Fisica.Conjuge = Conjuge;
            // Null becomes DateTime.MinValue, the same marker ProjectedAsViewModel reads as no
            // date.
            pessoaDto.Fisica.DataNascimento = DataNascimento ?? DateTime.MinValue;
            pessoaDto.Fisica.Genero = Generos.Dto();
            pessoaDto.Fisica.Raca = Racas.Dto();
            pessoaDto.Fisica.Deficiencia = Deficiencia.Dto();
            pessoaDto.Fisica.OpcaoDeficiencia = OpcoesDeficiencia.Dto();
            pessoaDto.Fisica.Naturalidade = Naturalidade;
            pessoaDto.Fisica.Nacionalidade = Nacionalidade;
            pessoaDto.Fisica.Profissao = Profissao;
            // Select returns a deferred LINQ sequence over Itens, which is enumerated when the
            // sequence is read.
            pessoaDto.Fisica.PessoasAutorizadas = PessoasAutorizadas.Itens.Select(x => x.Descricao);

            // The base update runs only after the Fisica fields have been written.
            base.AtualizarDto(ref pessoaDto);
        }

        #endregion

        #region Validação

        /// <summary>
        /// Valida os dados conforme as regras da ViewModel
        /// </summary>
        public override bool Valido
        {
            get
            {
                // Returns false only when all three hold: IsFarmacia is set, the Paciente is
                // selected and the selected gender is Nenhum. With IsFarmacia set, Paciente
                // selected and Nenhum chosen, the result is false; choosing any other gender makes
                // it true. IsOtica plays no part in this check.
                return !DadosSistema.IsFarmacia ||
                       !TipoFisicaViewModel.Paciente.Selecionado ||
                       !HelperObject.Is<Nenhum>(Generos.ItemSelecionado);
            }
        }

        /// <summary>
        /// Indica se tem deficiência
        /// </summary>
        public bool TemDeficiencia
        {
            // True only when the selected item's Descricao equals "Sim" exactly, as a
            // case-sensitive comparison.
            get { return Deficiencia.ItemSelecionado.Descricao == "Sim"; }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Classe dispose.
        /// </summary>
        public override void Dispose()
        {
            // The list is disposed first, then the gender and Deficiencia handlers are detached
            // and Generos is disposed.
            PessoasAutorizadas.Dispose();

            Generos.AlterouItemSelecionadoEvent -= GeneroOnAlterouItemSelecionadoEvent;
            Deficiencia.AlterouItemSelecionadoEvent -= DeficienciaOnAlterouItemSelecionadoEvent;
            Generos.Dispose();

            // Uses the same condition as the constructor, so the handler is detached only if it
            // was attached there.
            if (DadosSistema.IsFarmacia || DadosSistema.IsOtica)
            {
                TipoFisicaViewModel.Paciente.SelecionouEvent -= PacienteOnSelecionouEvent;
            }

            // The base Dispose runs last, after this class has released its own resources.
            base.Dispose();
        }

        #endregion

        #region Pendencies

        /// <summary>
        /// Valida se a Fisica tem pendências
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                var pendencias = new System.Collections.Generic.List<string>();

                // Holds at most one message, taken from Valido; when Valido is true the array is
                // empty.
                if (!Valido)
                {
                    pendencias.Add("O campo 'Gênero' é obrigatório.");
                }

                return pendencias.ToArray();
            }
        }
        #endregion
    }
}
