/*
 * A WPF view model for the right-hand panel that edits one hospitalization/triage record, titled
 * "Internação/Triagem". Preencher loads an InternacaoDto into the panel: it fetches the animal,
 * sets the owner and rebuilds the selection lists. The user then picks an animal through
 * PesquisarAnimal and CallbackAnimal, and picks the owner, veterinarian and box through selection
 * parameters handed to the view. Gravar copies the panel state back into the same DTO, adds or
 * updates it through the service, pushes the result into the left panel and closes this panel.
 * Preencher must run before Gravar, because Gravar reads the selected items of lists that only
 * Preencher creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Boxes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Module.Navegacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
    public class PainelDireitoFichaInternacao : UpdateViewBindableBase, IPainel
    {
        private readonly IWService _service;
        /// <summary>
        /// Right-side panel stack; Voltar on it closes this panel after a save or a close.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Left-side panel stack, used to reach PainelEsquerdoInternacao for refreshing its list
        /// and for finding records that are still open.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Receives selection parameters so the host can open a list view, such as AnimalListaView,
        /// for picking an item.
        /// </summary>
        private readonly Action<object> _navegar;

        public PainelDireitoFichaInternacao(IWService service, Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo, Action<object> navegar)
        {
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            _navegar = navegar;

            Titulo = "Internação/Triagem";

            // The save command stays disabled until PodeGravar returns true, meaning both an
            // animal and an owner are set.
            F7Command = new AsyncCommand(Gravar, PodeGravar);
            FecharCommand = new DelegateCommand(FecharMethod);
            PesquisarAnimalCommand = new DelegateCommand(PesquisarAnimal);
        }

        async Task Gravar()
        {
            try
            {
                Internacao.NomeAnimal = Animal.Nome;
                Internacao.AnimalReferencia = Animal.Id;
                Internacao.Proprietario = Animal.Proprietario;
                Internacao.Pesagens = Animal.Pesagens;
                Internacao.SituacaoInternacao = SituacoesInternacao.ItemSelecionado.Value;
                Internacao.RiscoInternacao = RiscosInternacao.ItemSelecionado.Value;
                // With no veterinarian list or no selection, a PessoaDtoNull and an empty
                // reference are stored instead of null.
                Internacao.Veterinario = Veterinarios?.ItemSelecionado ?? new PessoaDtoNull();
                Internacao.VeterinarioReferencia = Veterinarios?.ItemSelecionado?.Id ?? string.Empty;
                Internacao.Box = Boxes.ItemSelecionado;
                // A missing forecast is stored as DateTime.MinValue, and Preencher turns that
                // value back into null.
                Internacao.PrevisaoAlta = PrevisaoAlta ?? DateTime.MinValue;
                Internacao.Queixa = Queixa;
                Internacao.Diagnostico = Diagnostico;
                Internacao.Prognostico = Prognostico;
                Internacao.AlergiasMarcacoes = AlergiasMarcacoes;
                Internacao.Usuario = DadosSistema.NomeUsuario.ToStringOrEmpty();
                Internacao.Edicao = false;

                var seletorEsquerdo = _seletorEsquerdo.Get<PainelEsquerdoInternacao>();

                // A transient record is added, otherwise it is updated, and the DTO returned by
                // the service is passed to the left panel's matching method.
                if (Internacao.IsTransient())
                {
                    var internacaoResult = await _service.Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AdicionarAsync(Internacao));
                    seletorEsquerdo.AdicionarInternacao(internacaoResult);
                }
                else
                {
                    var internacaoResult = await _service.Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarAsync(Internacao));
                    seletorEsquerdo.AtualizarInternacao(internacaoResult);
                }

                // Reached only when the service call succeeded; on an exception the panel stays
                // open and the error is shown.
                _seletorDireito.Voltar();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        bool PodeGravar()
        {
            // Null-object instances count as empty, so clearing Pessoa to PessoaDtoNull (as
            // ValidarFinanceiroPessoa does) disables saving.
            return Animal.IsNot<AnimalDtoNull>() && Pessoa.IsNot<PessoaDtoNull>();
        }

        public void FecharMethod()
        {
            // Closing re-runs the left panel's search with parameter 1, moves its list to the
            // first item and then leaves this panel without saving.
            _seletorEsquerdo.Get<PainelEsquerdoInternacao>().PesquisarCommand.Execute(1);
            _seletorEsquerdo.Get<PainelEsquerdoInternacao>()?.Internacoes.PosicionarNoPrimeiro();
            _seletorDireito.Voltar();
        }

        void PesquisarAnimal()
        {
            try
            {
                // CallbackAnimal is the selection callback, so picking from the list and a direct
                // single match take the same path.
                var animalCommandParameter = new SelecaoCommandParameter<AnimalDto>("AnimalListaView", CallbackAnimal, true);
                animalCommandParameter.AdicionarParametro("InformacaoPesquisa", InformacaoPesquisa);

                // With blank search text the animal list opens straight away, with no service
                // query.
                if (string.IsNullOrWhiteSpace(InformacaoPesquisa))
                {
                    _navegar(animalCommandParameter);
                    return;
                }

                // Blocks on the task's Result. When exactly one active animal comes back it is
                // taken directly; for example, "Rex" matching two animals, or none, opens the list
                // instead.
                var result = _service.Canal<IAnimalModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(InformacaoPesquisa, 1, 2)).Result;

                if (result.Lista.Count() == 1)
                {
                    CallbackAnimal(result.Lista.FirstOrDefault() as AnimalDto);
                    return;
                }

                _navegar(animalCommandParameter);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        void CallbackAnimal(AnimalDto animalDto)
        {
            // An animal marked as not alive needs a Yes to continue; any other answer leaves the
            // current selection unchanged.
            if (animalDto.Vivo == false && DialogoFactory.MostrarDialogoSimNao("No cadastro o pet consta como em óbito. Continuar?") != MessageBoxResult.Yes)
            {
                return;
            }

            // An open record is one whose Obito and Alta are both still null objects. Only the
            // items currently loaded in the left panel are searched for the same animal id.
            var internacaoAberta = _seletorEsquerdo.Get<PainelEsquerdoInternacao>().Internacoes.Itens.Where(x => x.InternacaoDto.Obito.IsExactlyObject<ObitoDtoNull>() && x.InternacaoDto.Alta.IsExactlyObject<AltaDtoNull>()).FirstOrDefault(x => x.InternacaoDto.AnimalReferencia.Equals(animalDto.Id));

            if (internacaoAberta.IsNotNull())
            {
                // The warning differs depending on whether the open record is already hospitalized
                // or still in triage, and anything but Yes cancels the selection.
                if (DialogoFactory.MostrarDialogoSimNao(internacaoAberta.InternacaoDto.SituacaoInternacao == SituacaoInternacao.Internado ? "Pet já está internado. Continuar mesmo assim?" : "Pet está em triagem, para interná-lo utilize a opção 'Alt+I - Internar'. Continuar mesmo assim?") != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            
            InformacaoPesquisa = animalDto.Nome;
            Animal = animalDto;

            // When the animal has an owner id, the owner is loaded synchronously. Assigning Pessoa
            // runs ValidarFinanceiroPessoa, and focus then moves to the situation field.
            if (animalDto.Proprietario.Id.IsObjectIdDefaultOrEmpty() == false)
            {
                Pessoa = _service.Canal<IPessoaModuleService, PessoaDto>(x => x.ObterPessoaPorId(animalDto.Proprietario.Id));
                
                // The focus flags are toggled rather than set to true, so each request changes the
                // value after the 100 ms delay even if the flag was already true.
                DormirAsync(100, x => FocoNaSituacao = !FocoNaSituacao);
            }
            else if (Pessoa.IsExactlyObject<PessoaDtoNull>() || Pessoa.ConsumidorReservadoSistema)
            {
                DormirAsync(100, x => FocoNaPessoa = !FocoNaPessoa);
            }
            else
            {
                DormirAsync(100, x => FocoNaSituacao = !FocoNaSituacao);
            }
        }

        /// <summary>
        /// Resets the search text first so an earlier animal's name does not stay on screen while
        /// the record loads.
        /// </summary>
        public async Task Preencher(InternacaoDto internacaoDto)
        {
            InformacaoPesquisa = string.Empty;

            Internacao = internacaoDto;

            if (string.IsNullOrEmpty(internacaoDto.AnimalReferencia) == false)
            {
                Animal = await _service.Canal<IAnimalModuleService, Task<AnimalDto>>(service => service.ObterAnimal(internacaoDto.AnimalReferencia));
                InformacaoPesquisa = Animal?.Nome;
            }

            // Assigning the stored owner runs the same financial checks as a manual pick and may
            // clear it again.
            Pessoa = internacaoDto.Proprietario;

            // Each list is rebuilt from scratch and positioned on the DTO's current value, so
            // nothing selected in a previous record carries over.
            SituacoesInternacao = new Lista<KeyValuePair<string, SituacaoInternacao>>();
            SituacoesInternacao.Adicionar(HelperEnum.ObterParDeValores<SituacaoInternacao>());
            SituacoesInternacao.Posicionar(x => x.Value == internacaoDto.SituacaoInternacao);

            RiscosInternacao = new Lista<KeyValuePair<string, RiscoInternacao>>();
            RiscosInternacao.Adicionar(HelperEnum.ObterParDeValores<RiscoInternacao>());
            RiscosInternacao.Posicionar(x => x.Value == internacaoDto.RiscoInternacao);

            Veterinarios = new Lista<PessoaDto>();
            Veterinarios.Adicionar(internacaoDto.Veterinarios);
            Veterinarios.Posicionar(x => x.Id.Equals(internacaoDto.VeterinarioReferencia));

            Boxes = new Lista<BoxDto>();
            Boxes.Adicionar(internacaoDto.Boxes);
            Boxes.Posicionar(x => x.Id.Equals(internacaoDto.Box.Id));

            // DateTime.MinValue means no forecast and is shown as an empty date.
            PrevisaoAlta = (internacaoDto.PrevisaoAlta != DateTime.MinValue) ? (DateTime?)internacaoDto.PrevisaoAlta : null;

            Queixa = internacaoDto.Queixa;
            Diagnostico = internacaoDto.Diagnostico;
            Prognostico = internacaoDto.Prognostico;
            AlergiasMarcacoes = internacaoDto.AlergiasMarcacoes;

            // Only records that already exist are flagged as being edited on the service; a new
            // record has no Id to flag.
            if (Internacao.IsTransient() == false)
            {
                SetarInternacaoEdicao();
            }
        }

        public void SetarInternacaoEdicao()
        {
            _service.Canal<IInternacaoModuleService>(service => service.SetarInternacaoEdicao(Internacao.Id));
        }

        #region Propriedades
        public bool FocoNaPessoa { get { return GetProperty(() => FocoNaPessoa); } set { SetProperty(() => FocoNaPessoa, value); } }
        public string InformacaoPesquisa { get { return GetProperty(() => InformacaoPesquisa); } set { SetProperty(() => InformacaoPesquisa, value); } }
        
        public InternacaoDto Internacao { get { return GetProperty(() => Internacao); } set { SetProperty(() => Internacao, value); } }
        public Lista<KeyValuePair<string, SituacaoInternacao>> SituacoesInternacao { get { return GetProperty(() => SituacoesInternacao); } set { SetProperty(() => SituacoesInternacao, value); } }
        public Lista<KeyValuePair<string, RiscoInternacao>> RiscosInternacao { get { return GetProperty(() => RiscosInternacao); } set { SetProperty(() => RiscosInternacao, value); } }
        public Lista<PessoaDto> Veterinarios { get { return GetProperty(() => Veterinarios); } set { SetProperty(() => Veterinarios, value); } }

        public Lista<BoxDto> Boxes { get { return GetProperty(() => Boxes); } set { SetProperty(() => Boxes, value); } }

        public AnimalDto Animal { get { return GetProperty(() => Animal); } set { SetProperty(() => Animal, value); } }

        /// <summary>
        /// The setter passes ValidarFinanceiroPessoa as the change callback, so every new person
        /// runs the segmentation and overdue-payment checks.
        /// </summary>
        public PessoaDto Pessoa { get { return GetProperty(() => Pessoa); } set { SetProperty(() => Pessoa, value, ValidarFinanceiroPessoa); } }

        void ValidarFinanceiroPessoa()
        {
            // The segmentation warning is informational only, and the person stays selected
            // whatever the answer.
            if (Pessoa.Segmentacao.IsNotNull() && Pessoa.Segmentacao.IsNot<SegmentacaoDtoNull>() && Pessoa.Segmentacao.AlertarOperadorAoIndicarNaMovimentacao)
            {
                DialogoFactory.MostrarDialogoConfirma(string.Format("Você está indicando uma pessoa que possui segmentação:\n{0}", Pessoa.Segmentacao.SegmentacaoToText));
            }

            // Stops when the person has no client data or nothing overdue; for example, a
            // ValorEmAtraso of 0 returns here.
            if (Pessoa.Cliente.Is<ClienteDtoNull>() || Pessoa.Cliente.ValorEmAtraso <= 0)
            {
                return;
            }

            // When the configuration asks for the overdue-client alert and the user does not
            // answer OK, the person is replaced by a null object. That assignment runs this method
            // again through the setter.
            if (DadosSistema.ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor && DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(Pessoa.Cliente.AvisoValorEmAtraso, "Situação 1. Verifique!") != MessageBoxResult.OK)
            {
                Pessoa = new PessoaDtoNull();
                return;
            }

            // A null result from the permission check means the user may not select an overdue
            // client, so the person is cleared even after the alert was accepted.
            if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderParaInadimplente>() == null)
            {
                Pessoa = new PessoaDtoNull();
            }
        }

        /// <summary>
        /// Each read creates a new parameter; its callback sets Pessoa, which runs the checks, and
        /// then moves focus to the situation field.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> PessoaCommandParameter { get { return new SelecaoCommandParameter<PessoaDto>("PessoaListaView", pessoaDto => { Pessoa = pessoaDto; DormirAsync(100, x => FocoNaSituacao = !FocoNaSituacao); }, true); } }

        /// <summary>
        /// A picked box is added only if no box with the same Id is already in the list, and focus
        /// then moves to the forecast date.
        /// </summary>
        public SelecaoCommandParameter<BoxDto> BoxCommandParameter { get { return new SelecaoCommandParameter<BoxDto>("BoxListaView", boxDto => { if (!Boxes.Itens.Any(x => x.Id.Equals(boxDto.Id))) { Boxes.Adicionar(boxDto); } DormirAsync(100, x => FocoNaPrevisaoAlta = !FocoNaPrevisaoAlta); }, true); } }

        /// <summary>
        /// A veterinarian pick is checked by ValidatePessoaCommandParameter first; duplicates by Id
        /// are not added, and focus then moves to the box field.
        /// </summary>
        public ISelecaoCommandParameter VeterinarioCommandParameter { get { return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", pessoa => { if (!Veterinarios.Itens.Any(x => x.Id.Equals(pessoa.Id))) { Veterinarios.Adicionar(pessoa); } DormirAsync(100, x => FocoNoBox = !FocoNoBox); }, ValidatePessoaCommandParameter); } }
        /// <summary>
        /// Only people whose Fisica.Prescritor is exactly a PrescritorDto are accepted, and anyone
        /// else gets the message asking for a 'Prescritor' record.
        /// </summary>
        ValidateParameterPessoa<PessoaDto> ValidatePessoaCommandParameter { get { return new ValidateParameterPessoa<PessoaDto>(pessoaDto => pessoaDto.Fisica.Prescritor.IsExactlyObject<PrescritorDto>(), "Selecione um cadastro do tipo 'Prescritor'!", TipoPessoaCadastro.Prescritor); } }

        public string Queixa { get { return GetProperty(() => Queixa); } set { SetProperty(() => Queixa, value); } }
        public string Diagnostico { get { return GetProperty(() => Diagnostico); } set { SetProperty(() => Diagnostico, value); } }
        public string Prognostico { get { return GetProperty(() => Prognostico); } set { SetProperty(() => Prognostico, value); } }
        public string AlergiasMarcacoes { get { return GetProperty(() => AlergiasMarcacoes); } set { SetProperty(() => AlergiasMarcacoes, value); } }

        public bool FocoNaSituacao { get { return GetProperty(() => FocoNaSituacao); } set { SetProperty(() => FocoNaSituacao, value); } }
        public bool FocoNaPrevisaoAlta { get { return GetProperty(() => FocoNaPrevisaoAlta); } set { SetProperty(() => FocoNaPrevisaoAlta, value); } }
        public bool FocoNoBox { get { return GetProperty(() => FocoNoBox); } set { SetProperty(() => FocoNoBox, value); } }
        #endregion

        #region IPainel
        public string Titulo { get { return GetProperty(() => Titulo); } set { SetProperty(() => Titulo, value); } }

        /// <summary>
        /// Null means no discharge forecast; Gravar saves that as DateTime.MinValue.
        /// </summary>
        public DateTime? PrevisaoAlta { get { return GetProperty(() => PrevisaoAlta); } set { SetProperty(() => PrevisaoAlta, value); } }

        /// <summary>
        /// Load and UnLoad do nothing, and PodeVoltar always allows leaving the panel, even with
        /// unsaved changes.
        /// </summary>
        public void Load() { }

        public void UnLoad() { }

        public bool PodeVoltar()
        {
            return true;
        }
        #endregion

        #region ICommand
        public ICommand F7Command { get; set; }
        public ICommand FecharCommand { get; set; }
        public ICommand PesquisarAnimalCommand { get; set; }
        #endregion
    }
}
