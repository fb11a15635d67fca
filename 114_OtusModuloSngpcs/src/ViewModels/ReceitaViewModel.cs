/*
 * Binds a prescription record (ReceitaDto) to editable, validated properties. ProjectedAsViewModel
 * loads the DTO, fills and positions the prescription-type and use-type lists, and subscribes to
 * their selection changes. AtualizarDto writes the properties back. The movement, prescriber,
 * client and patient are chosen through a selection parameter or a search command. Each pick
 * stores a reference id and the picked name, and editing the name to a different text drops that
 * reference so the matching "...Selecionado" property fails validation. Picking a movement
 * rebuilds Itens from its lots and raises SetouReceitaMedicamentosEvent, while the selected types
 * decide which sections are shown and which hidden fields get the "Não informado" placeholder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Sngpcs.Commands;
using Otus.Modulo.Sngpcs.Dialogos;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    /// <summary>
    /// Dto, Ativo, GetProperty and SetProperty are inherited. The IViewModelPrincipal members near
    /// the end supply the list and form titles and build the form.
    /// </summary>
    public class ReceitaViewModel : ViewModelAtivoBase<ReceitaDto>, IViewModelPrincipal
    {
        #region Construtores

        public ReceitaViewModel()
        {
        }

        /// <summary>
        /// Keeps the DTO in the base class only; the bound properties stay unset until
        /// ProjectedAsViewModel copies them out.
        /// </summary>
        public ReceitaViewModel(ReceitaDto dto)
            : base(dto)
        {
        }

        #endregion

        /// <summary>
        /// Raised through OnSetouReceitaMedicamentosEvent when a selected movement leaves at least
        /// one medicine lot in Itens.
        /// </summary>
        public event EventHandler<IEnumerable<ReceitaMedicamentoDto>> SetouReceitaMedicamentosEvent;

        /// <summary>
        /// Holds the two selection-change subscriptions made in ProjectedAsViewModel; Dispose
        /// releases them and sets the field to null.
        /// </summary>
        private CompositeDisposable _subscriptions = new CompositeDisposable();

        #region Propriedades

        /// <summary>
        /// While the notification is hidden, the subscription in ProjectedAsViewModel puts "Não
        /// informado" here when it is empty, so this rule still passes.
        /// </summary>
        [Required(ErrorMessage = "Campo 'Notificação' é obrigatório.")]
        public string Notificacao
        {
            get { return GetProperty(() => Notificacao); }
            set { SetProperty(() => Notificacao, value); }
        }

        public bool MostrarNotificacao
        {
            get { return GetProperty(() => MostrarNotificacao); }
            set { SetProperty(() => MostrarNotificacao, value); }
        }

        /// <summary>
        /// True only for the ControleEspecial type; AtualizarDto also reads it to decide whether
        /// the chosen subdivision is stored or Nenhuma is written.
        /// </summary>
        public bool MostrarSubdivisaoTipoReceituario
        {
            get { return GetProperty(() => MostrarSubdivisaoTipoReceituario); }
            set { SetProperty(() => MostrarSubdivisaoTipoReceituario, value); }
        }

        public Lista<KeyValuePair<string, TipoReceituario>> TiposReceituario
        {
            get { return GetProperty(() => TiposReceituario); }
            set { SetProperty(() => TiposReceituario, value); }
        }

        public Lista<KeyValuePair<string, SubdivisaoTipoReceituario>> SubdivisoesTipoReceituario
        {
            get { return GetProperty(() => SubdivisoesTipoReceituario); }
            set { SetProperty(() => SubdivisoesTipoReceituario, value); }
        }

        public DateTime DataPrescricao
        {
            get { return GetProperty(() => DataPrescricao); }
            set { SetProperty(() => DataPrescricao, value); }
        }

        public Lista<KeyValuePair<string, TipoUsoMedicamento>> TiposUsoMedicamento
        {
            get { return GetProperty(() => TiposUsoMedicamento); }
            set { SetProperty(() => TiposUsoMedicamento, value); }
        }

        /// <summary>
        /// Plain auto-property without change notification. ProjectedAsViewModel replaces the list,
        /// and a movement selection clears and refills it in place.
        /// </summary>
        public IList<ReceitaMedicamentoDto> Itens { get; set; } = new List<ReceitaMedicamentoDto>();
        
        #endregion

        #region Movimentacao

        /// <summary>
        /// Each read builds a new parameter that opens the movement list view and routes the chosen
        /// movement to CallbackSelecaoMovimentacaoCommandParameter.
        /// </summary>
        public SelecaoCommandParameter<MovimentacaoDto> MovimentacaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<MovimentacaoDto>(
                    "MovimentacaoSaidaListaView",
                    CallbackSelecaoMovimentacaoCommandParameter, true);
            }
        }

        /// <summary>
        /// Accepts one movement, copies its description, id and emission date, and rebuilds Itens
        /// from its lot stock. It then fills the client from the movement's person when allowed and
        /// toggles the prescriber focus flag.
        /// </summary>
        private void CallbackSelecaoMovimentacaoCommandParameter(MovimentacaoDto movimentacao)
        {
            // Only an outgoing movement that is not an auxiliary document and whose status code is
            // 2 passes. Any other movement shows a dialog and returns before any field changes.
            if (!movimentacao.Saida || movimentacao.IsDocumentoAuxiliar ||
                movimentacao.Situacao.Codigo != 2)
            {
                DialogoFactory.MostrarDialogoConfirma(
                    "Selecione uma movimentação de saída concluída!", false,
                    HorizontalAlignment.Center);
                return;
            }

            MovimentacaoDescricao = movimentacao.ToText;
            MovimentacaoReferencia = movimentacao.Id;
            MovimentacaoData = movimentacao.DataHoraEmissao;
            // Cleared before refilling, so an accepted movement with no qualifying lots leaves
            // Itens empty and the items of the previous movement are gone.
            Itens.Clear();
            // Keeps only items whose product has a medicine that is not a MedicamentoDtoNull and
            // whose stock is an EstoqueLoteDto, because those are the items that carry lot
            // numbers.
            foreach (var itemDto in movimentacao.Itens.Where(x =>
                         x.ProdutoServico.Produto.Medicamento.IsNot<MedicamentoDtoNull>() && x.Estoque.Is<EstoqueLoteDto>()))
            {
                // Adds one prescription entry per lot with a positive quantity, and both
                // quantities start at the lot quantity. Example: lots A with 3 and B with 0 give
                // one entry for A with Quantidade 3 and QuantidadeVenda 3.
                foreach (var loteDto in itemDto.Estoque.To<EstoqueLoteDto>().Lotes.Where(x => x.Estoque.Quantidade > 0))
                {
                    Itens.Add(new ReceitaMedicamentoDto
                    {
                        ProdutoServicoReferencia = itemDto.ProdutoServico.Id,
                        DescricaoMedicamento = itemDto.ProdutoServico.Descricao,
                        UsoProlongado = itemDto.ProdutoServico.Produto.Medicamento.UsoProlongado,
                        ClasseTerapeutica = itemDto.ProdutoServico.Produto.Medicamento.ClasseTerapeutica,
                        UnidadeMedidaMedicamento = itemDto.ProdutoServico.Produto.Medicamento.UnidadeMedidaMedicamento,
                        RegistroMinisterioSaude = itemDto.ProdutoServico.Produto.Medicamento.RegistroMinisterioSaude,
                        Lote = loteDto.Numero,
                        Quantidade = loteDto.Estoque.Quantidade,
                        QuantidadeVenda = loteDto.Estoque.Quantidade
                    });
                }
            }

            // Listeners are notified only when something was added; an empty result raises no
            // event.
            if (Itens.Any())
            {
                OnSetouReceitaMedicamentosEvent(Itens);
            }

            // The client is filled only when the movement's person has a valid RG, is not the
            // system-reserved consumer, and the client section is visible. Otherwise the method
            // ends here and the prescriber focus is not touched.
            if (!movimentacao.Pessoa.Fisica.Rg.Valido || movimentacao.Pessoa.ConsumidorReservadoSistema ||
                !MostrarCliente)
            {
                return;
            }

            PreencherCliente(movimentacao.Pessoa);
            // Toggling rather than assigning true makes the new value differ from the old one on
            // every accepted movement, so the focus change is reported each time.
            FocoNoPrescritor = !FocoNoPrescritor;
        }

        public bool FocoNoPrescritor
        {
            get { return GetProperty(() => FocoNoPrescritor); }
            set { SetProperty(() => FocoNoPrescritor, value); }
        }

        /// <summary>
        /// Plain property without change notification, written by the movement callback and by
        /// ProjectedAsViewModel.
        /// </summary>
        public string MovimentacaoReferencia { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Movimentação' é obrigatório.")]
        public string MovimentacaoDescricao
        {
            get { return GetProperty(() => MovimentacaoDescricao); }
            set { SetProperty(() => MovimentacaoDescricao, value); }
        }

        public DateTime MovimentacaoData { get; set; }

        #endregion

        #region Prescritor

        /// <summary>
        /// Opens the person list and accepts a pick only when ValidacaoPrescritor approves it, then
        /// hands it to SelecionouPrescritor.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> PrescritorCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouPrescritor,
                    ValidacaoPrescritor);
            }
        }

        /// <summary>
        /// A fresh validator on each read. A person counts as a prescriber when its physical part
        /// has a Prescritor that is not a PrescritorDtoNull.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoPrescritor
        {
            get
            {
                return new ValidateParameterPessoa<PessoaDto>(
                    pessoaDto => pessoaDto.Fisica.Prescritor.IsNot<PrescritorDtoNull>(),
                    "Selecione uma pessoa do tipo 'Prescritor'!", TipoPessoaCadastro.Prescritor,
                    HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Name captured at the last prescriber pick; RemoverPrescritorQuandoNomeDivergir compares
        /// PrescritorNome with it.
        /// </summary>
        private string _prescritorNomeSelecionado;

        /// <summary>
        /// The reference and the captured name are set before PrescritorNome. When the name-change
        /// callback runs, the two names are equal, so the new reference is kept.
        /// </summary>
        private void SelecionouPrescritor(PessoaDto pessoa)
        {
            PrescritorReferencia = pessoa.Id;
            _prescritorNomeSelecionado = pessoa.Nome;
            PrescritorNome = pessoa.Nome;
            Prescritor = pessoa.Fisica.Prescritor;
        }

        public ICommand PesquisarPrescritorCommand
        {
            get
            {
                return new DelegateCommand<ICommand>(PesquisarPrescritor);
            }
        }

        /// <summary>
        /// async void because it is a command handler. It searches with the typed name, and a
        /// validated match goes to SelecionouPrescritor while navigation goes through the command
        /// passed in.
        /// </summary>
        private async void PesquisarPrescritor(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(PrescritorNome, TipoPessoaCadastro.Prescritor,
                SelecionouPrescritor,
                parametro => { navegarCommand.Execute(parametro); }, true, ValidacaoPrescritor);
        }

        public PrescritorDto Prescritor
        {
            get { return GetProperty(() => Prescritor); }
            set { SetProperty(() => Prescritor, value); }
        }

        public string PrescritorReferencia { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Prescritor' é obrigatório.")]
        public string PrescritorNome
        {
            get { return GetProperty(() => PrescritorNome); }
            // Every assignment goes through SetProperty with RemoverPrescritorQuandoNomeDivergir
            // as its callback, so typed edits can unlink the selected prescriber.
            set { SetProperty(() => PrescritorNome, value, RemoverPrescritorQuandoNomeDivergir); }
        }

        /// <summary>
        /// Unlinks the prescriber when a linked name is edited. Example: after picking "A", typing
        /// "AB" clears the reference and the captured name and sets Prescritor to a
        /// PrescritorDtoNull. Typing "A" again does not relink it; only a new pick does.
        /// </summary>
        private void RemoverPrescritorQuandoNomeDivergir()
        {
            if (PrescritorReferencia.IsNullOrEmpty() || PrescritorNome == _prescritorNomeSelecionado)
            {
                return;
            }

            PrescritorReferencia = string.Empty;
            _prescritorNomeSelecionado = null;
            Prescritor = new PrescritorDtoNull();
        }

        /// <summary>
        /// Validation target for the link itself. It is empty while no reference exists, so free
        /// text in PrescritorNome fails this rule even when PrescritorNome's own rule passes.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o 'Prescritor' pela pesquisa: o texto digitado não corresponde a um cadastro.")]
        public string PrescritorSelecionado
        {
            get
            {
                return PrescritorReferencia.IsNullOrEmpty()
                    ? string.Empty
                    : PrescritorNome;
            }
        }

        #endregion

        #region Cliente

        /// <summary>
        /// Uses PreencherCliente, the same fill method used by the movement callback, so a list
        /// pick and a movement set the same fields.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> ClienteCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", PreencherCliente,
                    ValidacaoCliente);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoCliente
        {
            get
            {
                // Accepts a physical person with a valid RG that is not an RGDtoNull, or a legal
                // person that has a client record that is not a ClienteDtoNull. Any other person
                // is rejected with the message below.
                return new ValidateParameterPessoa<PessoaDto>(
                    pessoaDto => (pessoaDto.Fisica.IsNot<FisicaDtoNull>() &&
                                  pessoaDto.Fisica.Rg.IsNot<RGDtoNull>() && pessoaDto.Fisica.Rg.Valido) ||
                                 (pessoaDto.Juridica.IsNot<JuridicaDtoNull>() &&
                                  pessoaDto.Cliente.IsNot<ClienteDtoNull>()),
                    "A pessoa selecionada não possui documento do tipo 'RG' válido com UF e o Órgão Expedidor. Ou selecione uma pessoa jurídica do tipo 'Cliente'!",
                    TipoPessoaCadastro.Cliente,
                    HorizontalAlignment.Center);
            }
        }

        public ICommand PesquisarClienteCommand
        {
            get
            {
                return new DelegateCommand<ICommand>(PesquisarCliente);
            }
        }

        /// <summary>
        /// Searches by the typed client name, with ValidacaoCliente filtering candidates and
        /// PreencherCliente storing the match.
        /// </summary>
        private async void PesquisarCliente(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(ClienteNome, TipoPessoaCadastro.Cliente, PreencherCliente,
                parametro => { navegarCommand.Execute(parametro); }, true, ValidacaoCliente);
        }

        private string _clienteNomeSelecionado;

        /// <summary>
        /// Sets the reference and the captured name before ClienteNome, so the divergence callback
        /// keeps the new link. RG and CNPJ are copied from whichever part of the person holds them.
        /// </summary>
        private void PreencherCliente(PessoaDto pessoa)
        {
            ClienteReferencia = pessoa.Id;
            ClienteRg = pessoa.Fisica.Rg;
            _clienteNomeSelecionado = pessoa.Nome;
            ClienteNome = pessoa.Nome;
            CompradorCnpj = pessoa.Juridica.Cnpj;
        }

        public string ClienteReferencia { get; set; }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Cliente' é obrigatório.")]
        public string ClienteNome
        {
            get { return GetProperty(() => ClienteNome); }
            set { SetProperty(() => ClienteNome, value, RemoverClienteQuandoNomeDivergir); }
        }

        /// <summary>
        /// Unlinks the client when a linked name is edited to a different text. It clears the
        /// reference, RG and CNPJ, so stale document data is not saved with a typed name.
        /// </summary>
        private void RemoverClienteQuandoNomeDivergir()
        {
            if (ClienteReferencia.IsNullOrEmpty() || ClienteNome == _clienteNomeSelecionado)
            {
                return;
            }

            ClienteReferencia = string.Empty;
            _clienteNomeSelecionado = null;
            ClienteRg = new RGDtoNull();
            CompradorCnpj = string.Empty;
        }

        /// <summary>
        /// When the client section is hidden this returns ClienteNome, which holds "Não informado",
        /// so the rule passes without a linked client. When the section is shown, the rule requires
        /// a reference.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o 'Cliente' pela pesquisa: o texto digitado não corresponde a um cadastro.")]
        public string ClienteSelecionado
        {
            get
            {
                return MostrarCliente && ClienteReferencia.IsNullOrEmpty()
                    ? string.Empty
                    : ClienteNome;
            }
        }

        /// <summary>
        /// False only for the SemReceituario type, as set by the prescription-type subscription in
        /// ProjectedAsViewModel.
        /// </summary>
        public bool MostrarCliente
        {
            get { return GetProperty(() => MostrarCliente); }
            set { SetProperty(() => MostrarCliente, value); }
        }

        public RGDto ClienteRg
        {
            get { return GetProperty(() => ClienteRg); }
            set { SetProperty(() => ClienteRg, value); }
        }

        public string CompradorCnpj
        {
            get { return GetProperty(() => CompradorCnpj); }
            set { SetProperty(() => CompradorCnpj, value); }
        }

        #endregion

        #region Paciente

        public SelecaoCommandParameter<PessoaDto> PacienteCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouPaciente,
                    ValidacaoPaciente);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoPaciente
        {
            get
            {
                return new ValidateParameterPessoa<PessoaDto>(
                    pessoaDto => pessoaDto.Fisica.Paciente.IsNot<PacienteDtoNull>(),
                    "Selecione uma pessoa do tipo 'Paciente'!", TipoPessoaCadastro.Paciente,
                    HorizontalAlignment.Center);
            }
        }

        private string _pacienteNomeSelecionado;

        /// <summary>
        /// Sets the reference and the captured name before PacienteNome so the divergence callback
        /// keeps the link.
        /// </summary>
        private void SelecionouPaciente(PessoaDto pessoa)
        {
            PacienteReferencia = pessoa.Id;
            PacienteGenero = pessoa.Fisica.Genero;
            _pacienteNomeSelecionado = pessoa.Nome;
            PacienteNome = pessoa.Nome;
            // DateTime.MinValue counts as having no birth date. In that case the date already
            // shown is kept instead of being overwritten.
            if (pessoa.Fisica.DataNascimento != DateTime.MinValue)
            {
                PacienteDataNascimento = pessoa.Fisica.DataNascimento;
            }
        }

        public ICommand PesquisarPacienteCommand
        {
            get
            {
                return new DelegateCommand<ICommand>(PesquisarPaciente);
            }
        }

        /// <summary>
        /// Searches by the typed patient name, with ValidacaoPaciente filtering and
        /// SelecionouPaciente storing the match.
        /// </summary>
        private async void PesquisarPaciente(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(PacienteNome, TipoPessoaCadastro.Paciente, SelecionouPaciente,
                parametro => { navegarCommand.Execute(parametro); }, true, ValidacaoPaciente);
        }

        public string PacienteReferencia { get; set; }

        public GeneroDto PacienteGenero
        {
            get { return GetProperty(() => PacienteGenero); }
            set { SetProperty(() => PacienteGenero, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Paciente' é obrigatório.")]
        public string PacienteNome
        {
            get { return GetProperty(() => PacienteNome); }
            set { SetProperty(() => PacienteNome, value, RemoverPacienteQuandoNomeDivergir); }
        }

        /// <summary>
        /// On a divergent edit, drops the patient reference and resets the gender to a
        /// GeneroDtoNull. The birth date and the disease code are left as they are.
        /// </summary>
        private void RemoverPacienteQuandoNomeDivergir()
        {
            if (PacienteReferencia.IsNullOrEmpty() || PacienteNome == _pacienteNomeSelecionado)
            {
                return;
            }

            PacienteReferencia = string.Empty;
            _pacienteNomeSelecionado = null;
            PacienteGenero = new GeneroDtoNull();
        }

        /// <summary>
        /// Like ClienteSelecionado: when the patient section is hidden the placeholder name passes,
        /// and when it is shown a reference is required.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "Selecione o 'Paciente' pela pesquisa: o texto digitado não corresponde a um cadastro.")]
        public string PacienteSelecionado
        {
            get
            {
                return MostrarPaciente && PacienteReferencia.IsNullOrEmpty() ? string.Empty : PacienteNome;
            }
        }

        public bool MostrarPaciente
        {
            get { return GetProperty(() => MostrarPaciente); }
            set { SetProperty(() => MostrarPaciente, value); }
        }

        public string PacienteCodigoInternacionalDoencas
        {
            get { return GetProperty(() => PacienteCodigoInternacionalDoencas); }
            set { SetProperty(() => PacienteCodigoInternacionalDoencas, value); }
        }

        public DateTime PacienteDataNascimento
        {
            get { return GetProperty(() => PacienteDataNascimento); }
            set { SetProperty(() => PacienteDataNascimento, value); }
        }

        #endregion

        #region IViewModel members

        /// <summary>
        /// The list setup and subscriptions come before the DTO fields. Names, references and
        /// captured names are assigned after the lists are positioned, so the stored values replace
        /// any placeholder written by the selection handlers.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Notificacao = Dto.Notificacao;
            TiposReceituario = new Lista<KeyValuePair<string, TipoReceituario>>();
            TiposReceituario.Adicionar(HelperEnum.ObterParDeValores<TipoReceituario>());
            // Subscribed before the list is positioned, so a selection change raised by
            // positioning reaches this handler. The handler recomputes the client and notification
            // sections and rebuilds the subdivision list.
            _subscriptions.Add(TiposReceituario.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                MostrarCliente = x.Value != TipoReceituario.SemReceituario;
                // Example: switching to SemReceituario hides the client and sets ClienteNome to
                // "Não informado". Switching back to another type turns that placeholder into an
                // empty string, so the required rule asks for a client, while a real name is kept.
                ClienteNome = !MostrarCliente ? "Não informado" :
                    ClienteNome == "Não informado" ? string.Empty : ClienteNome;
                MostrarNotificacao = x.Value != TipoReceituario.Simplificado &&
                                     x.Value != TipoReceituario.SemReceituario;
                // The placeholder fills an empty notification only while the field is hidden. The
                // next check clears it when the field becomes visible, so a shown notification
                // never counts the placeholder as entered data.
                if (string.IsNullOrEmpty(Notificacao) && !MostrarNotificacao)
                {
                    Notificacao = "Não informado";
                }

                if (MostrarNotificacao && "Não informado".Equals(Notificacao))
                {
                    Notificacao = string.Empty;
                }

                MostrarSubdivisaoTipoReceituario = x.Value == TipoReceituario.ControleEspecial;
                // Rebuilt on each type change, leaving out Nenhuma, and positioned on the DTO's
                // stored subdivision, not on the one the user last chose.
                SubdivisoesTipoReceituario = new Lista<KeyValuePair<string, SubdivisaoTipoReceituario>>();
                var dt =
                    HelperEnum
                        .ObterParDeValores<SubdivisaoTipoReceituario>();
                SubdivisoesTipoReceituario.Adicionar(dt.Where(a =>
                    a.Value != SubdivisaoTipoReceituario.Nenhuma));
                SubdivisoesTipoReceituario.Posicionar(a => (int)a.Value == (int)Dto.SubdivisaoTipoReceituario);
            }));
            // Enum values are compared as ints because the list holds TipoReceituario pairs and
            // the DTO's member is matched numerically.
            TiposReceituario.Posicionar(a => (int)a.Value == (int)Dto.TipoReceituario);
            DataPrescricao = Dto.DataPrescricao;
            TiposUsoMedicamento = new Lista<KeyValuePair<string, TipoUsoMedicamento>>();
            // Subscribed before Adicionar and Posicionar, so a selection change raised while the
            // list is filled or positioned also sets MostrarPaciente and the patient name.
            _subscriptions.Add(TiposUsoMedicamento.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                MostrarPaciente = x.Value == TipoUsoMedicamento.Humano;
                // Same placeholder rule as the client: only the Humano use shows the patient
                // section, and any other use stores "Não informado" as the name.
                PacienteNome = !MostrarPaciente ? "Não informado" :
                    PacienteNome == "Não informado" ? string.Empty : PacienteNome;
            }));
            TiposUsoMedicamento.Adicionar(
                HelperEnum
                    .ObterParDeValores<TipoUsoMedicamento>());
            TiposUsoMedicamento.Posicionar(a => (int)a.Value == (int)Dto.TipoUsoMedicamento);
            MovimentacaoReferencia = Dto.MovimentacaoReferencia;
            MovimentacaoDescricao = Dto.MovimentacaoDescricao;
            Itens = Dto.Itens.ToListEmptyWhenNull();
            MovimentacaoData = Dto.MovimentacaoData;
            Prescritor = Dto.Prescritor;
            PrescritorReferencia = Dto.PrescritorReferencia;
            // Each captured name is set before its displayed name, so the divergence callbacks
            // find the names equal and keep the loaded reference.
            _prescritorNomeSelecionado = Dto.PrescritorNome;
            PrescritorNome = Dto.PrescritorNome;
            ClienteRg = Dto.ClienteRg;
            CompradorCnpj = Dto.CompradorCnpj;
            ClienteReferencia = Dto.ClienteReferencia;
            _clienteNomeSelecionado = Dto.ClienteNome;
            ClienteNome = Dto.ClienteNome;
            PacienteGenero = Dto.PacienteGenero;
            PacienteReferencia = Dto.PacienteReferencia;
            _pacienteNomeSelecionado = Dto.PacienteNome;
            PacienteNome = Dto.PacienteNome;
            PacienteCodigoInternacionalDoencas = Dto.PacienteCodigoInternacionalDoencas;
            PacienteDataNascimento = Dto.PacienteDataNascimento;
            Ativo = Dto.Ativo;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A dto of another type makes the cast yield null, and the method returns without
            // writing anything.
            var receitaDto = dto as ReceitaDto;
            if (receitaDto.IsNull())
            {
                return;
            }

            // A hidden notification is saved as "Não informado" whatever text the property holds.
            receitaDto.Notificacao = MostrarNotificacao ? Notificacao : "Não informado";
            // Reads the selected items of both lists, so ProjectedAsViewModel must have built and
            // positioned them before this runs.
            receitaDto.TipoReceituario = TiposReceituario.ItemSelecionado.Value;
            receitaDto.DataPrescricao = DataPrescricao;
            receitaDto.TipoUsoMedicamento = TiposUsoMedicamento.ItemSelecionado.Value;
            receitaDto.MovimentacaoReferencia = MovimentacaoReferencia;
            receitaDto.MovimentacaoDescricao = MovimentacaoDescricao;
            receitaDto.Itens = Itens.ToListEmptyWhenNull();
            receitaDto.MovimentacaoData = MovimentacaoData;
            receitaDto.Prescritor = Prescritor;
            receitaDto.PrescritorReferencia = PrescritorReferencia;
            receitaDto.PrescritorNome = PrescritorNome;
            receitaDto.ClienteRg = ClienteRg;
            receitaDto.CompradorCnpj = CompradorCnpj;
            receitaDto.ClienteReferencia = ClienteReferencia;
            receitaDto.ClienteNome = ClienteNome;
            receitaDto.PacienteGenero = PacienteGenero;
            receitaDto.PacienteReferencia = PacienteReferencia;
            receitaDto.PacienteNome = PacienteNome;
            receitaDto.PacienteCodigoInternacionalDoencas = PacienteCodigoInternacionalDoencas;
            receitaDto.PacienteDataNascimento = PacienteDataNascimento;
            receitaDto.Ativo = Ativo;
            // The subdivision is stored only for the ControleEspecial type; every other type saves
            // Nenhuma.
            receitaDto.SubdivisaoTipoReceituario = MostrarSubdivisaoTipoReceituario
                ? SubdivisoesTipoReceituario.ItemSelecionado.Value
                : SubdivisaoTipoReceituario.Nenhuma;
            // The base update receives the already cast receitaDto after all receipt fields are
            // written.
            base.AtualizarDto(ref receitaDto);
        }

        public string ToTituloLista()
        {
            return "Sistema Nacional de Gerenciamento de Produtos Controlados";
        }

        /// <summary>
        /// Builds the form from Dto as it stands; values still held only in this view model's
        /// properties are not passed here.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new SngpcFormulario(Dto);
        }

        public string ToTituloFicha()
        {
            return "Receita";
        }

        /// <summary>
        /// The subscriptions are released before the lists they observe, and the field is set to
        /// null so the null-conditional call skips it if Dispose runs again.
        /// </summary>
        public override void Dispose()
        {
            _subscriptions?.Dispose();
            _subscriptions = null;
            TiposUsoMedicamento.Dispose();
            TiposReceituario.Dispose();
            base.Dispose();
        }

        #endregion

        /// <summary>
        /// Handlers receive the Itens list itself rather than a copy, so a later movement selection
        /// that clears the same list changes what they were given.
        /// </summary>
        protected virtual void OnSetouReceitaMedicamentosEvent(IEnumerable<ReceitaMedicamentoDto> e)
        {
            SetouReceitaMedicamentosEvent?.Invoke(this, e);
        }
    }
}
