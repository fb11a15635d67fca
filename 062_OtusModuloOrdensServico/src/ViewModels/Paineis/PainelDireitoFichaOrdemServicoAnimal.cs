/*
 * Right-hand panel view model that gathers the data for a service order about one animal: the
 * animal, its owner or client, technician, seller, price table, scheduled and forecast dates,
 * free-text notes and custom fields. Preencher resets the form from a MovimentacaoDto and builds
 * the custom-fields view model, so it must run before Gravar or UnLoad. Choosing an animal or a
 * person cascades through property setters: setting Pessoa refreshes its displayed name and runs
 * the financial checks, and the client record can supply a default seller and price table.
 * Replacing or removing a technician or seller who is already selected needs a permission check.
 * Gravar copies the form into the movimentação, sends it to the service-order module, returns to
 * the previous right panel and hands the saved order to the left panel's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.ViewModels.CamposPersonalizado;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Modulo.OrdensServico.ViewModels.Paineis
{
    public class PainelDireitoFichaOrdemServicoAnimal : UpdateViewBindableBase, IPainel
    {

        /// <summary>
        /// Gives access to the remote module services; every lookup and the final save go through
        /// its Canal calls.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Selectors for the panel stacks: the right one is used to go back and reach the order
        /// panel, the left one to reach the list of orders.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Called with a selection parameter to open a list view when a search doesn't settle on a
        /// single animal.
        /// </summary>
        private readonly Action<object> _navegar;

        /// <summary>
        /// Wires the commands; F7Command is asynchronous and its PodeGravar guard keeps saving
        /// disabled until both an animal and a person are chosen.
        /// </summary>
        public PainelDireitoFichaOrdemServicoAnimal(IWService service,
               Seletor<IPainel> seletorDireito,
               Seletor<IPainel> seletorEsquerdo,
               Action<object> navegar)
        {
            _service = service;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            _navegar = navegar;

            Titulo = "DAV - Ordem de serviço";
            F7Command = new AsyncCommand(Gravar, PodeGravar);
            FecharCommand = new DelegateCommand(FecharMethod);

            PesquisarAnimalCommand = new DelegateCommand(PesquisarAnimal);
            RemoverTecnicoCommand = new DelegateCommand(RemoverTecnico, PodeRemoverTecnico);
            RemoverVendedorCommand = new DelegateCommand(RemoverVendedor, PodeRemoverVendedor);
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
        }

        #region Validações

        /// <summary>
        /// Toggled rather than set to true, so every focus request produces a property change even
        /// if focus was already requested before.
        /// </summary>
        public bool FocoNaPessoa
        {
            get { return GetProperty(() => FocoNaPessoa); }
            set { SetProperty(() => FocoNaPessoa, value); }
        }

        public AnimalDto Animal
        {
            get { return GetProperty(() => Animal); }
            set { SetProperty(() => Animal, value); }
        }

        /// <summary>
        /// A new parameter is built on each read: it opens "PessoaListaView" and routes the picked
        /// person to SelecionouPessoa.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> PessoaCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouPessoa, true);
            }
        }


        /// <summary>
        /// Handles a person picked from the list or the search. Setting Pessoa first runs
        /// AoAlterarPessoa, which shows the name and runs the financial checks. The seller and
        /// price table are then read from the argument's client record, not from Pessoa. This
        /// assumes pessoaDto.Cliente is present and only uses placeholder objects for missing data.
        /// </summary>
        private void SelecionouPessoa(PessoaDto pessoaDto)
        {
            Pessoa = pessoaDto;

            if (!pessoaDto.Cliente.VendedorReferencia.IsObjectIdDefaultOrEmpty())
            {
                // The client stores only the seller's id, so the full person is fetched from the
                // module service before it is assigned.
                var vendedor = _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(pessoaDto.Cliente.VendedorReferencia));
                Vendedor = vendedor;
            }
            if (pessoaDto.Cliente.TabelaPreco.IsNot<TabelaPrecoDtoNull>())
            {
                TabelaPreco = pessoaDto.Cliente.TabelaPreco;
            }

            // After a short delay, focus moves to the notes field, so the selection can finish
            // before focus changes.
            DormirAsync(100, x => { FocoNoAtendimento = !FocoNoAtendimento; });
        }

        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            // Every change runs AoAlterarPessoa, including changes made by ValidarFinanceiroPessoa
            // when it clears the person.
            set { SetProperty(() => Pessoa, value, AoAlterarPessoa); }
        }

        public string NomePessoa
        {
            get { return GetProperty(() => NomePessoa); }
            set
            {
                // Clearing the typed name also clears the selected person, so an empty text box
                // never leaves a hidden selection behind.
                SetProperty(() => NomePessoa, value,
                            () => RemoverQuandoNomeApagado(NomePessoa, () => Pessoa, x => Pessoa = x));
            }
        }


        public ICommand PesquisarPessoaCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarPessoa); }
        }

        /// <summary>
        /// Searches clients by the typed name. Either a single match goes to SelecionouPessoa, or a
        /// list-view parameter is passed to the view's navigate command.
        /// </summary>
        private async void PesquisarPessoa(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomePessoa, TipoPessoaCadastro.Cliente, SelecionouPessoa, parametro => navegarCommand.Execute(parametro));
        }

        private void AoAlterarPessoa()
        {
            NomePessoa = ((BaseDto)Pessoa).ToText;
            ValidarFinanceiroPessoa();
        }

        /// <summary>
        /// Takes a getter and a setter so the rule isn't tied to one property. It replaces the
        /// value with PessoaDtoNull only when the name is empty and a real person is held. Once the
        /// placeholder is set it stops, so the setter chain can't repeat.
        /// </summary>
        private static void RemoverQuandoNomeApagado(string nome, Func<PessoaDto> obter, Action<PessoaDto> setar)
        {
            if (nome.IsNullOrEmpty() && obter().IsNot<PessoaDtoNull>())
            {
                setar(new PessoaDtoNull());
            }
        }

        /// <summary>
        /// Runs when NomeTecnico changes. It acts only when the text was emptied while a real
        /// technician is selected. RemoverTecnico may refuse for lack of permission. In that case
        /// the name is written back, and a delayed change notification makes the text box show it
        /// again instead of the empty text the user typed.
        /// </summary>
        private void RemoverTecnicoQuandoNomeApagado()
        {
            if (!NomeTecnico.IsNullOrEmpty() || Tecnico.Is<PessoaDtoNull>())
            {
                return;
            }
            RemoverTecnico();

            if (Tecnico.Is<PessoaDtoNull>())
            {
                return;
            }

            NomeTecnico = Tecnico.Nome;
            DormirAsync(50, x => RaisePropertyChanged(() => NomeTecnico));
        }

        /// <summary>
        /// Same rule as for the technician, applied to the seller and NomeVendedor.
        /// </summary>
        private void RemoverVendedorQuandoNomeApagado()
        {
            if (!NomeVendedor.IsNullOrEmpty() || Vendedor.Is<PessoaDtoNull>())
            {
                return;
            }
            RemoverVendedor();

            if (Vendedor.Is<PessoaDtoNull>())
            {
                return;
            }

            NomeVendedor = Vendedor.Nome;
            DormirAsync(50, x => RaisePropertyChanged(() => NomeVendedor));
        }

        /// <summary>
        /// Runs on every change of Pessoa. It shows an optional segmentation alert and a notice
        /// about service credits. Then it deals with overdue clients: a client with ValorEmAtraso
        /// of 0 or less, or no client record, keeps the selection. With an overdue amount, the
        /// person is cleared if the user doesn't confirm the alert. The person is also cleared if
        /// the user lacks permission to sell to defaulting clients. Setting Pessoa to the
        /// placeholder runs this method again for it.
        /// </summary>
        private void ValidarFinanceiroPessoa()
        {
            if (Pessoa.Segmentacao.IsNotNull() && Pessoa.Segmentacao.IsNot<SegmentacaoDtoNull>())
            {
                if (Pessoa.Segmentacao.AlertarOperadorAoIndicarNaMovimentacao)
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        string.Format("Você está indicando uma pessoa que possui segmentação:\n{0}",
                                      Pessoa.Segmentacao.SegmentacaoToText), false, HorizontalAlignment.Left);
                }
            }

            if (Pessoa.CreditosServicos.Any())
            {
                DialogoFactory.MostrarDialogoConfirma(
                    "O cliente selecionado possui créditos em serviços, para utilizar esses créditos gere o DAV-OS atráves do cadastro do cliente.", false, HorizontalAlignment.Center);
            }

            if (Pessoa.Cliente.Is<ClienteDtoNull>() || Pessoa.Cliente.ValorEmAtraso <= 0)
            {
                return;
            }

            // The && order matters: the dialog is only shown when the setting is on. If the
            // setting is off, this branch is skipped and the permission check still runs.
            if (ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor && DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(Pessoa.Cliente.AvisoValorEmAtraso, "Situação 1. Verifique!") != MessageBoxResult.OK)
            {
                Pessoa = new PessoaDtoNull();
                return;
            }

            // A null result from VerificarPermissao is treated as no permission, so the selection
            // is dropped.
            if (AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderParaInadimplente>() == null)
            {
                Pessoa = new PessoaDtoNull();
            }
        }

        #endregion


        #region Propriedades

        /// <summary>
        /// The DTO given to Preencher. Gravar fills it and sends it, and ProjectedAsViewModel reads
        /// its custom fields.
        /// </summary>
        public MovimentacaoDto Movimentacao
        {
            get { return GetProperty(() => Movimentacao); }
            set { SetProperty(() => Movimentacao, value); }
        }

        /// <summary>
        /// Text typed for the animal search. CallbackAnimal overwrites it with the chosen animal's
        /// name.
        /// </summary>
        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        public PersonalizadoViewModel PersonalizadoViewModel
        {
            get { return GetProperty(() => PersonalizadoViewModel); }
            set { SetProperty(() => PersonalizadoViewModel, value); }
        }

        /// <summary>
        /// Free text that Gravar copies into the single animal entry of the order.
        /// </summary>
        public string Atendimento
        {
            get { return GetProperty(() => Atendimento); }
            set { SetProperty(() => Atendimento, value); }
        }

        public bool FocoNoAtendimento
        {
            get { return GetProperty(() => FocoNoAtendimento); }
            set { SetProperty(() => FocoNoAtendimento, value); }
        }

        /// <summary>
        /// Starts as the scheduling date plus the configured default number of days, set in
        /// Preencher.
        /// </summary>
        public DateTime DataHoraPrevisao
        {
            get { return GetProperty(() => DataHoraPrevisao); }
            set { SetProperty(() => DataHoraPrevisao, value); }
        }

        /// <summary>
        /// Set to the current time by Preencher. Gravar stores it as the order's
        /// DataHoraRecebimento.
        /// </summary>
        public DateTime DataHoraAgendamento
        {
            get { return GetProperty(() => DataHoraAgendamento); }
            set { SetProperty(() => DataHoraAgendamento, value); }
        }

        /// <summary>
        /// Unlike the person selection, this variant checks the pick with ValidacaoTecnico before
        /// calling SetarTecnico.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> TecnicoCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView",
                                                                       SetarTecnico, ValidacaoTecnico);
            }
        }

        /// <summary>
        /// Accepts only people whose Fisica record has a real technician entry. Otherwise the given
        /// message is shown. The search is limited to the technician type.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoTecnico
        {
            get
            {
                return
                    new ValidateParameterPessoa<PessoaDto>(pessoa => pessoa.Fisica.Tecnico.IsNot<TecnicoDtoNull>(),
                                                           "Selecione um cadastro do tipo 'Técnico'!",
                                                           TipoPessoaCadastro.Tecnico);
            }
        }

        /// <summary>
        /// Replacing a real technician with a different id needs
        /// PermitirRemoverTrocarVendedorTecnico. Picking the same id, or picking when only the
        /// placeholder is set, skips the check. Example: technician id A is set and B is picked;
        /// without permission, A stays and focus doesn't move.
        /// </summary>
        private void SetarTecnico(PessoaDto tecnico)
        {
            if (Tecnico.IsExactlyObject<PessoaDto>())
            {
                if (Tecnico.Id != tecnico.Id)
                {
                    if (AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>().IsNull())
                    {
                        return;
                    }
                }
            }
            Tecnico = tecnico;
            DormirAsync(100, x => { FocoNoAtendimento = !FocoNoAtendimento; });
        }

        public PessoaDto Tecnico
        {
            get { return GetProperty(() => Tecnico); }
            set
            {
                // Keeps the name text box in step with the selection. The new name is non-empty,
                // so RemoverTecnicoQuandoNomeApagado returns at once for a real person.
                SetProperty(() => Tecnico, value,
                            () => { NomeTecnico = ((BaseDto)Tecnico).ToText; });
            }
        }

        public string NomeTecnico
        {
            get { return GetProperty(() => NomeTecnico); }
            // Each edit of the text runs the clearing rule, so erasing the name means removing the
            // technician.
            set { SetProperty(() => NomeTecnico, value, RemoverTecnicoQuandoNomeApagado); }
        }

        public ICommand PesquisarTecnicoCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarTecnico); }
        }

        /// <summary>
        /// Searches technicians by the typed name with the same validation. It also passes the
        /// current technician's id, or null when there is none.
        /// </summary>
        private async void PesquisarTecnico(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomeTecnico,
                                               TipoPessoaCadastro.Tecnico,
                                               SetarTecnico,
                                               parametro => navegarCommand.Execute(parametro),
                                               true,
                                               ValidacaoTecnico,
                                               null,
                                               null,
                                               Tecnico == null ? null : Tecnico.Id);
        }

        public SelecaoCommandParameter<PessoaDto> VendedorCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView",
                                                                       SetarVendedor, ValidacaoVendedor);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoVendedor
        {
            get
            {
                return
                    new ValidateParameterPessoa<PessoaDto>(pessoa => pessoa.Fisica.Vendedor.IsNot<VendedorDtoNull>(),
                                                           "Selecione um cadastro do tipo 'Vendedor'!",
                                                           TipoPessoaCadastro.Vendedor);
            }
        }

        /// <summary>
        /// Same permission rule as SetarTecnico, applied to the seller.
        /// </summary>
        private void SetarVendedor(PessoaDto vendedor)
        {
            if (Vendedor.IsExactlyObject<PessoaDto>())
            {
                if (Vendedor.Id != vendedor.Id)
                {
                    if (AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>().IsNull())
                    {
                        return;
                    }
                }
            }
            Vendedor = vendedor;
            DormirAsync(100, x => { FocoNoAtendimento = !FocoNoAtendimento; });
        }

        public PessoaDto Vendedor
        {
            get { return GetProperty(() => Vendedor); }
            set
            {
                // Updates NomeVendedor, which in turn runs RemoverVendedorQuandoNomeApagado.
                SetProperty(() => Vendedor, value,
                            () => { NomeVendedor = ((BaseDto)Vendedor).ToText; });
            }
        }

        public string NomeVendedor
        {
            get { return GetProperty(() => NomeVendedor); }
            set { SetProperty(() => NomeVendedor, value, RemoverVendedorQuandoNomeApagado); }
        }

        public ICommand PesquisarVendedorCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarVendedor); }
        }

        /// <summary>
        /// Seller counterpart of PesquisarTecnico, passing the current seller's id when there is
        /// one.
        /// </summary>
        private async void PesquisarVendedor(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomeVendedor,
                                               TipoPessoaCadastro.Vendedor,
                                               SetarVendedor,
                                               parametro => navegarCommand.Execute(parametro),
                                               true,
                                               ValidacaoVendedor,
                                               null,
                                               null,
                                               Vendedor == null ? null : Vendedor.Id);
        }

        /// <summary>
        /// No validation or permission here: the picked price table is assigned directly.
        /// </summary>
        public SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView",
                                                                   tabelaPreco => TabelaPreco = tabelaPreco, true);
            }
        }

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set { SetProperty(() => TabelaPreco, value); }
        }

        #endregion


        /// <summary>
        /// Needs Movimentacao to be set, since it wraps Movimentacao.Personalizado. Preencher calls
        /// it last for that reason.
        /// </summary>
        public void ProjectedAsViewModel()
        {
            PersonalizadoViewModel = new PersonalizadoViewModel(Movimentacao.Personalizado);
            PersonalizadoViewModel.ProjectedAsViewModel();
        }

        #region Load / Unload / PodeVoltar

        /// <summary>
        /// Defaults an empty technician and an empty seller to the logged-in user's person, but
        /// only when that person has the matching role. Each empty slot makes its own service call.
        /// </summary>
        public void Load()
        {
            if (Tecnico.Is<PessoaDtoNull>())
            {
                var usuario = _service.Canal<IUsuarioModuleService, UsuarioDto>(service => service.ObterUsuarioLogado());
                if (usuario.Pessoa.IsNot<PessoaDtoNull>() && usuario.Pessoa.Fisica.Tecnico.IsNot<TecnicoDtoNull>())
                {
                    Tecnico = usuario.Pessoa;
                }
            }

            if (Vendedor.Is<PessoaDtoNull>())
            {
                var usuario = _service.Canal<IUsuarioModuleService, UsuarioDto>(service => service.ObterUsuarioLogado());
                if (usuario.Pessoa.IsNot<PessoaDtoNull>() && usuario.Pessoa.Fisica.Vendedor.IsNot<VendedorDtoNull>())
                {
                    Vendedor = usuario.Pessoa;
                }
            }
        }

        /// <summary>
        /// Assumes ProjectedAsViewModel has already created the custom-fields view model.
        /// </summary>
        public void UnLoad()
        {
            PersonalizadoViewModel.Dispose();
        }

        public bool PodeVoltar()
        {
            return true;
        }

        #endregion


        #region Commands


        public ICommand F7Command { get; set; }
        public ICommand FecharCommand { get; set; }

        public ICommand PesquisarAnimalCommand { get; set; }
        public ICommand RemoverTecnicoCommand { get; set; }
        public ICommand RemoverVendedorCommand { get; set; }
        public ICommand RemoverTabelaPrecoCommand { get; set; }

        #endregion


        #region Métodos

        private bool PodeRemoverTecnico()
        {
            return Tecnico.IsNotNull() && Tecnico.IsNot<TecnicoDtoNull>();
        }

        /// <summary>
        /// Needs permission only when a real person is selected. Clearing when only the placeholder
        /// is held always succeeds.
        /// </summary>
        private void RemoverTecnico()
        {
            if (Tecnico.IsExactlyObject<PessoaDto>())
            {
                if (AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>().IsNull())
                {
                    return;
                }
            }
            Tecnico = new PessoaDtoNull();
        }

        private bool PodeRemoverVendedor()
        {
            return Vendedor.IsNotNull() && Vendedor.IsNot<VendedorDtoNull>();
        }

        /// <summary>
        /// Same permission rule as RemoverTecnico, applied to the seller.
        /// </summary>
        private void RemoverVendedor()
        {
            if (Vendedor.IsExactlyObject<PessoaDto>())
            {
                if (AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>().IsNull())
                {
                    return;
                }
            }
            Vendedor = new PessoaDtoNull();
        }

        private bool PodeRemoverTabelaPreco()
        {
            return TabelaPreco.IsNotNull() && TabelaPreco.IsNot<TabelaPrecoDtoNull>();
        }

        /// <summary>
        /// Unlike technician and seller, removing the price table needs no permission.
        /// </summary>
        private void RemoverTabelaPreco()
        {
            TabelaPreco = new TabelaPrecoDtoNull();
        }

        /// <summary>
        /// Builds a single animal entry and overwrites the Animais list with it, so earlier entries
        /// are replaced. It copies the form fields onto Movimentacao and sends it with
        /// AdicionarAsync. On success the right panel goes back, the order panel gets focus on
        /// printing, and the left panel receives the returned order. Any failure is shown by
        /// HelperException, and the panel stays open with its data.
        /// </summary>
        private async Task Gravar()
        {
            try
            {
                var animal = new MovimentacaoAnimalDto
                {
                    AnimalReferencia = Animal.Id,
                    AnimalNome = Animal.Nome,
                    Atendimento = Atendimento,
                    Personalizado = PersonalizadoViewModel.ObterDto()
                };

                Movimentacao.Animais = new List<MovimentacaoAnimalDto> { animal };
                Movimentacao.DataHoraRecebimento = DataHoraAgendamento;
                Movimentacao.DataHoraPrevisao = DataHoraPrevisao;
                Movimentacao.Pessoa = Pessoa;
                Movimentacao.TecnicoResponsavel = Tecnico;
                Movimentacao.VendedorResponsavel = Vendedor;
                Movimentacao.TabelaPreco = TabelaPreco;
                Movimentacao.CalculadoPeloSistema = true;
                var retorno = await _service.Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<MovimentacaoDto>>(service => service.AdicionarAsync(Movimentacao));

                // The flag is set again on the returned DTO before it is handed to the left panel.
                retorno.CalculadoPeloSistema = true;

                // Going back first makes the order panel the active one before its print focus is
                // set.
                _seletorDireito.Voltar();
                _seletorDireito.Get<PainelDireitoOrdemServico>().SetarFocoImprimir();
                _seletorEsquerdo
                    .Get<PainelEsquerdoOrdemServico>()
                    .AdicionarOs(retorno);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "");
            }
        }

        /// <summary>
        /// Both checks compare against the placeholder types. A PessoaDtoNull set by the financial
        /// checks therefore disables saving.
        /// </summary>
        private bool PodeGravar()
        {
            return Animal.IsNot<AnimalDtoNull>() && Pessoa.IsNot<PessoaDtoNull>();
        }

        /// <summary>
        /// The null-conditional calls let closing work even when a selector returns no panel. Going
        /// back is the last step.
        /// </summary>
        public void FecharMethod()
        {
            _seletorEsquerdo.Get<PainelEsquerdoOrdemServico>()?.OrdensServico.PosicionarNoPrimeiro();
            _seletorDireito.Get<PainelDireitoOrdemServico>()?.SetarFocoAdicionarDavOs(true);
            _seletorDireito.Voltar();
        }

        /// <summary>
        /// Empty or whitespace text opens the animal list directly. Otherwise it runs a search on
        /// active animals with arguments 1 and 2, blocking on .Result. Exactly one item is taken as
        /// the choice. Zero or several items open the list, which receives the typed text as a
        /// parameter.
        /// </summary>
        private void PesquisarAnimal()
        {
            try
            {
                var paramVoltar = new SelecaoCommandParameter<AnimalDto>("AnimalListaView", CallbackAnimal, true);
                paramVoltar.AdicionarParametro("InformacaoPesquisa", InformacaoPesquisa);

                if (string.IsNullOrWhiteSpace(InformacaoPesquisa))
                {
                    _navegar(paramVoltar);
                }
                else
                {
                    var result =
                        _service.Canal<IAnimalModuleService, Task<PaginaEntityDto>>(
                            service => service.PesquisarAtivosAsync(InformacaoPesquisa, 1, 2)).Result;

                    if (result.Lista.Count() == 1)
                    {
                        CallbackAnimal(result.Lista.FirstOrDefault() as AnimalDto);
                    }
                    else
                    {
                        _navegar(paramVoltar);
                    }
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "");
            }
        }

        /// <summary>
        /// Shows the chosen animal's name in the search box. When the animal has an owner id, the
        /// owner becomes Pessoa (running the financial checks), and the owner's reference seller
        /// and price table are applied. Without an owner, focus goes to the person field if no
        /// person is chosen or only the reserved consumer is. Otherwise the current person is kept
        /// and focus goes to the notes.
        /// </summary>
        private void CallbackAnimal(AnimalDto animalDto)
        {
            InformacaoPesquisa = animalDto.Nome;
            Animal = animalDto;

            if (!animalDto.Proprietario.Id.IsObjectIdDefaultOrEmpty())
            {
                Pessoa = _service.Canal<IPessoaModuleService, PessoaDto>(
                           x => x.ObterPessoaPorId(animalDto.Proprietario.Id));

                // Reads Pessoa after assignment, so if the financial checks replaced it with the
                // placeholder, this reads the placeholder's client data.
                if (!Pessoa.Cliente.VendedorReferencia.IsObjectIdDefaultOrEmpty())
                {
                    Vendedor =
                        _service.Canal<IPessoaModuleService, PessoaDto>(
                            service => service.ObterPessoaPorId(Pessoa.Cliente.VendedorReferencia));
                }
                if (Pessoa.Cliente.TabelaPreco.IsNot<TabelaPrecoDtoNull>())
                {
                    TabelaPreco = Pessoa.Cliente.TabelaPreco;
                }
                DormirAsync(100, x => { FocoNoAtendimento = !FocoNoAtendimento; });
            }
            else if (Pessoa.IsExactlyObject<PessoaDtoNull>() || Pessoa.ConsumidorReservadoSistema)
            {
                DormirAsync(100, x => { FocoNaPessoa = !FocoNaPessoa; });
            }
            else
            {
                DormirAsync(100, x => { FocoNoAtendimento = !FocoNoAtendimento; });
            }
        }

        /// <summary>
        /// Resets the form for a new order. Example: with DiasPrazoPadraoDavDavOs set to 3, the
        /// forecast is exactly three days after the current time. Assigning Pessoa runs the
        /// financial checks and may show dialogs. Movimentacao is set last, just before
        /// ProjectedAsViewModel, which depends on it.
        /// </summary>
        public void Preencher(MovimentacaoDto movimentacaoDto)
        {
            DataHoraAgendamento = DateTime.Now;
            DataHoraPrevisao = DataHoraAgendamento.AddDays(ConfiguracaoDto.Saida.DiasPrazoPadraoDavDavOs.Valor);

            Atendimento = string.Empty;
            Pessoa = movimentacaoDto.Pessoa;
            Tecnico = movimentacaoDto.TecnicoResponsavel;
            Vendedor = movimentacaoDto.VendedorResponsavel;
            TabelaPreco = movimentacaoDto.TabelaPreco;
            Animal = new AnimalDtoNull();
            InformacaoPesquisa = string.Empty;
            Movimentacao = movimentacaoDto;

            ProjectedAsViewModel();
        }

        #endregion


    }
}
