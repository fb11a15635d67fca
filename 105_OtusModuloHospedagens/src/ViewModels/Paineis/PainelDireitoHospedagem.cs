/*
 * Backs the right-hand panel of the lodging screen, acting on whichever room is selected in the
 * left panel, shown either as a list or as a map. Preencher stores the selected room's
 * HospedagemDto in Hospedagem, and the commands built in the constructor work from it. Each
 * command's can-execute check reads the left panel's current selection and, in most cases, stays
 * disabled while PesquisandoQuartos is true. The status-changing actions follow one pattern: add a
 * HistoricoHospedagemDto entry, set a new situation code, save with AtualizarHospedagem, then call
 * AtualizarPainelEsquerdo so the left panel re-queries. Other actions save nothing here: they fill
 * a sibling right-hand panel and select it, or navigate to the restaurant or to the
 * outgoing-movement list through the injected delegates.
 */
using System;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows.Input;
using Prism.Regions;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Hospedagens.ViewModels.MapaQuartos;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Events;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    /// <summary>
    /// Implements IPainel, so the same selectors that hold the other panels can hold this one. Its
    /// Load, UnLoad and FecharMethod members do nothing.
    /// </summary>
    public class PainelDireitoHospedagem : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Holds the sibling right-hand panels. Actions fetch a panel with Get&lt;T&gt;(), fill it,
        /// and then show it with Selecionar&lt;T&gt;().
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Holds the left-hand panels. Can-execute checks read the selected room from its
        /// PainelEsquerdoListaQuartos, and Painel tells whether the room map is the panel currently
        /// shown.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Channel for most server calls. A few calls go through DadosSistema.GetService() instead
        /// of this instance.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Region navigation delegate that takes a view name, a result callback and parameters.
        /// NavegarRestaurante uses it to open RestauranteView.
        /// </summary>
        private readonly Action<string, Action<NavigationResult>, NavigationParameters> _navegar;
        /// <summary>
        /// Used only to publish OcultarLogo when the restaurant view is opened.
        /// </summary>
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Opens the outgoing-movement list with a SelecaoCommandParameter. GerarDavOs and
        /// NavegarDavOs both use it.
        /// </summary>
        private readonly Action<object> _navegarMovimentacao;

        /// <summary>
        /// Stores the dependencies, reads the update permission and builds every command. Each
        /// AsyncCommand pairs an async action with its can-execute predicate. AltMCommand and
        /// NavegarDavOsCommand use DelegateCommand because their actions are synchronous void
        /// methods.
        /// </summary>
        public PainelDireitoHospedagem(Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo, IWService service,
                                        Action<string, Action<NavigationResult>, NavigationParameters> navegar, Action<object> navegarMovimentacao, IEventPublisher eventPublisher)
        {
            _eventPublisher = eventPublisher;
            _navegar = navegar;
            _navegarMovimentacao = navegarMovimentacao;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            _service = service;

            // The permission is read once, at construction. A permission change made later is not
            // reflected unless PodeAtualizar is set again.
            PodeAtualizar = DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.Hospedagem, Atualizar>();

            // If the selector has no PainelFichaHospedagem, ?. yields null, and null == false
            // evaluates to false, so Gravando starts as false in that case too.
            Gravando = _seletorDireito.Get<PainelFichaHospedagem>()?.Gravando == false && _seletorDireito.Get<PainelFichaHospedagem>()?.Gravando == false;

            CtrlF5Command = new AsyncCommand(AdicionarItens, PodeAdicionarItens);
            CtrlF6Command = new AsyncCommand(Editar, PodeEditar);
            CtrlOCommand = new AsyncCommand(Hospedar, PodeHospedar);
            CtrlFCommand = new AsyncCommand(EfetuarCheckOut, PodeEfetuarCheckOut);
            CtrlJCommand = new AsyncCommand(IniciarLimpeza, PodeIniciarLimpeza);
            CtrlLCommand = new AsyncCommand(TerminarLimpezaEDeixarLivre, PodeDeixarLivre);
            CtrlPCommand = new AsyncCommand(Imprimir, PodeImprimir);
            CtrlTCommand = new AsyncCommand(TransferirQuarto, PodeTransferirQuarto);

            AltMCommand = new DelegateCommand(ColocarEmManutencao, PodeColocarEmManutencao);
            AltQCommand = new AsyncCommand(IniciarManutencao, PodeIniciarManutencao);
            AltHCommand = new AsyncCommand(AbrirHistorico, PodeAbrirHistorico);
            AltLCommand = new AsyncCommand(SetarAguardandoLimpeza, PodeSetarAguardandoLimpeza);
            AltOCommand = new AsyncCommand(TerminarLimpezaEVoltarOcupado, PodeAbrirSetarSituacaoAnterior);

            F9Command = new AsyncCommand(GerarDavOs, PodeGerarDavOs);
            F2Command = new AsyncCommand(AdicionarServicos, PodeAdicionarServicos);
            NavegarDavOsCommand = new DelegateCommand(NavegarDavOs, PodeNavegarDavOs);

            CancelarCommand = new AsyncCommand(Cancelar, PodeCancelar);
        }

        /// <summary>
        /// Saves the current Hospedagem first, so the returned copy includes any pending edits. It
        /// then needs a guest with a PessoaReferencia to open the products-and-services panel for
        /// that guest.
        /// </summary>
        private async Task AdicionarServicos()
        {
            HospedagemDto hospedagemAtualizada = await DadosSistema.GetService().Canal((IHospedagemModuleService service) => service.AtualizarHospedagem(Hospedagem));

            // Only a non-null guest list in which no guest has a PessoaReferencia takes this
            // branch. A null Hospedes makes the comparison false.
            if (hospedagemAtualizada.Hospedes?.Count(x => !x.PessoaReferencia.IsNullOrEmpty()) == 0)
            {
                DialogoFactory.MostrarDialogoConfirma("Informe uma pessoa cadastrada para ser responsável pelo lançamento dos itens.");

                // The left panel is refreshed with the copy just saved, even though the action
                // stops here.
                AtualizarPainelEsquerdo(hospedagemAtualizada);
            }
            else
            {
                // The first guest with a PessoaReferencia becomes the customer the items are
                // charged to.
                var clienteComandaDto = hospedagemAtualizada.Hospedes?.FirstOrDefault(x => !x.PessoaReferencia.IsNullOrEmpty());

                // This Canal overload is called without await and returns the PessoaDto directly.
                PessoaDto pessoaCliente = _service.Canal((IHospedagemModuleService service) => service.ObterPessoa(clienteComandaDto));

                // The panel is filled before it is selected, so it already shows the hospedagem
                // and customer when it appears.
                _seletorDireito.Get<PainelDireitoProdutosServicosHospedagem>().Preencher(hospedagemAtualizada, pessoaCliente);
                _seletorDireito.Selecionar<PainelDireitoProdutosServicosHospedagem>();
            }
        }

        /// <summary>
        /// Needs a loaded, non-null-object hospedagem, update permission, and a selected room whose
        /// history has no checkout entry. A null history makes the ?. chain null, and null == false
        /// is false, so the command stays disabled.
        /// </summary>
        private bool PodeAdicionarServicos() => (Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>() &&
                                                 DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.Hospedagem, Atualizar>()) &&
                                                 _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos?.ItemSelecionado?.Hospedagem?.HistoricoHospedagem?.Any(x => x.IsCheckOut) == false;



        /// <summary>
        /// Re-reads the hospedagem by Id instead of using the local Hospedagem, so the new history
        /// entry is added to the server's latest history before the record is saved with situation
        /// code 9.
        /// </summary>
        public async Task SetarAguardandoLimpeza()
        {
            HospedagemDto hospedagemAtualizada = await _service.Canal((IHospedagemModuleService x) => x.ObterHospedagemReferencia(Hospedagem.Id));
            // Description and colour for the entry come from SituacoesQuartos for the same code
            // that is stored below.
            SituacaoQuarto situacaoHospedagem = SituacoesQuartos.ObterPorCodigo(9);
            Lista<HistoricoHospedagemDto> historicoLista = new Lista<HistoricoHospedagemDto>();
            // The existing history is carried over first, and the new entry goes into the same
            // list. The merged Itens replace the history on save.
            historicoLista.Adicionar(hospedagemAtualizada.HistoricoHospedagem);
            historicoLista.Adicionar(new HistoricoHospedagemDto
            {
                DataHora = DateTime.Now,
                Usuario = $"{DadosSistema.NomeUsuario}",
                Titulo = "Alteração de status",
                NovaSituacaoQuarto = new SituacaoHospedagemDto
                {
                    Codigo = situacaoHospedagem.Codigo,
                    Descricao = situacaoHospedagem.Descricao,
                    Cor = situacaoHospedagem.Cor
                },
                SituacaoAntiga = hospedagemAtualizada.SituacaoHospedagem.Descricao,
                IsCheckOut = false
            });
            // Only Codigo is changed on SituacaoHospedagem. The new description and colour are
            // kept in the history entry alone.
            hospedagemAtualizada.HistoricoHospedagem = historicoLista.Itens;
            hospedagemAtualizada.SituacaoHospedagem.Codigo = situacaoHospedagem.Codigo;

            // The server's returned copy replaces the local variable and is the object passed to
            // the left panel.
            hospedagemAtualizada = await _service.Canal((IHospedagemModuleService x) => x.AtualizarHospedagem(hospedagemAtualizada));

            AtualizarPainelEsquerdo(hospedagemAtualizada);
        }

        /// <summary>
        /// Allowed for occupied or in-maintenance rooms, with update permission and no search
        /// running. ItemSelecionado is read only after PossuiItemSelecionado is true, because
        /// &amp;&amp; short-circuits.
        /// </summary>
        private bool PodeSetarAguardandoLimpeza() => _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.PossuiItemSelecionado &&
                                                      (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoOcupadoViewModel>() ||
                                                       _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoManutencaoViewModel>()) &&
                                                      (DadosSistema.VerificarPermissao<Hospedagem, Atualizar>() &&
                                                       !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos);

        /// <summary>
        /// Same steps as SetarAguardandoLimpeza, but with situation code 3. It is bound to
        /// AltOCommand, which is guarded by PodeAbrirSetarSituacaoAnterior.
        /// </summary>
        public async Task TerminarLimpezaEVoltarOcupado()
        {
            HospedagemDto hospedagemAtualizada = await _service.Canal((IHospedagemModuleService x) => x.ObterHospedagemReferencia(Hospedagem.Id));
            SituacaoQuarto situacaoHospedagem = SituacoesQuartos.ObterPorCodigo(3);
            Lista<HistoricoHospedagemDto> historicoLista = new Lista<HistoricoHospedagemDto>();
            historicoLista.Adicionar(hospedagemAtualizada.HistoricoHospedagem);
            historicoLista.Adicionar(new HistoricoHospedagemDto
            {
                DataHora = DateTime.Now,
                Usuario = $"{DadosSistema.NomeUsuario}",
                Titulo = "Alteração de status",
                NovaSituacaoQuarto = new SituacaoHospedagemDto
                {
                    Codigo = situacaoHospedagem.Codigo,
                    Descricao = situacaoHospedagem.Descricao,
                    Cor = situacaoHospedagem.Cor
                },
                SituacaoAntiga = hospedagemAtualizada.SituacaoHospedagem.Descricao,
                IsCheckOut = false
            });
            hospedagemAtualizada.HistoricoHospedagem = historicoLista.Itens;
            hospedagemAtualizada.SituacaoHospedagem.Codigo = situacaoHospedagem.Codigo;

            hospedagemAtualizada = await _service.Canal((IHospedagemModuleService x) => x.AtualizarHospedagem(hospedagemAtualizada));

            AtualizarPainelEsquerdo(hospedagemAtualizada);
        }

        /// <summary>
        /// Three stages. First it works out whether a maintenance room was previously under code 3.
        /// Then it rejects rooms whose first history entry has code 4, 9, 10 or 8. Finally it
        /// accepts cleaning rooms, rooms awaiting cleaning, and that maintenance case, when the
        /// user has permission, there is no checkout entry and no search is running.
        /// </summary>
        private bool PodeAbrirSetarSituacaoAnterior()
        {
            // True when the room is in maintenance or awaiting maintenance and any history entry
            // moved it to code 3. A null history gives null, which GetValueOrDefault turns into
            // false.
            bool manutencaoAposOcupacao = (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoManutencaoViewModel>() ||
                                           _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoAguardandoManutencaoViewModel>()) &&
                                          (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos?.ItemSelecionado?.Hospedagem?.HistoricoHospedagem?.Any(x => x.NovaSituacaoQuarto.Codigo == SituacoesQuartos.ObterPorCodigo(3).Codigo)).GetValueOrDefault();

            // Only the first history entry is checked here. Example: a cleaning room whose first
            // entry has code 9 returns false, even if every later condition holds. A missing
            // history turns into false and does not block.
            if ((_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos?.ItemSelecionado?.Hospedagem?.HistoricoHospedagem?.FirstOrDefault()?.NovaSituacaoQuarto?.Codigo.Equals(4)).GetValueOrDefault() ||
                (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos?.ItemSelecionado?.Hospedagem?.HistoricoHospedagem?.FirstOrDefault()?.NovaSituacaoQuarto?.Codigo.Equals(9)).GetValueOrDefault() ||
                (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos?.ItemSelecionado?.Hospedagem?.HistoricoHospedagem?.FirstOrDefault()?.NovaSituacaoQuarto?.Codigo.Equals(10)).GetValueOrDefault() ||
                (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos?.ItemSelecionado?.Hospedagem?.HistoricoHospedagem?.FirstOrDefault()?.NovaSituacaoQuarto?.Codigo.Equals(8)).GetValueOrDefault())
                return false;

            // Example: a room awaiting cleaning, whose first entry has code 3, with no checkout
            // entry, with permission and no search running, returns true.
            if (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.PossuiItemSelecionado &&
                (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoLimpezaViewModel>() ||
                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoAguardandoLimpezaViewModel>() ||
                manutencaoAposOcupacao) &&
                DadosSistema.VerificarPermissao<Hospedagem, Atualizar>() &&
                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos?.ItemSelecionado?.Hospedagem?.HistoricoHospedagem?.Any(x => x.IsCheckOut) == false &&
                !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos)
                return true;

            return false;
        }

        /// <summary>
        /// Set once in the constructor from the Hospedagem/Atualizar permission.
        /// </summary>
        public bool PodeAtualizar { get { return GetProperty(() => PodeAtualizar); } set { SetProperty(() => PodeAtualizar, value); } }

        public bool Gravando { get { return GetProperty(() => Gravando); } set { SetProperty(() => Gravando, value); } }

        /// <summary>
        /// Allowed for free, occupied or cleaning rooms, with update permission and no search
        /// running.
        /// </summary>
        private bool PodeColocarEmManutencao() => _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.PossuiItemSelecionado &&
                                                    (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoLivreViewModel>() ||
                                                     _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoOcupadoViewModel>() ||
                                                     _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoLimpezaViewModel>()) &&
                                                    (DadosSistema.VerificarPermissao<Hospedagem, Atualizar>() &&
                                                     !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos);

        /// <summary>
        /// Synchronous, with no server call. It only fills the maintenance panel and shows it. A
        /// hospedagem with code 3 is passed whole, while any other room passes only its number.
        /// </summary>
        public void ColocarEmManutencao()
        {
            if (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Hospedagem.SituacaoHospedagem.Codigo.Equals(3))
            {
                _seletorDireito.Get<PainelDireitoManutencao>().PreencherQuarto(_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Hospedagem);
                _seletorDireito.Selecionar<PainelDireitoManutencao>();
                return;
            }

            _seletorDireito.Get<PainelDireitoManutencao>().Preencher(_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Numero);
            _seletorDireito.Selecionar<PainelDireitoManutencao>();
        }

        /// <summary>
        /// Set by Preencher from the selected room, and replaced by the server's copy after actions
        /// that save it. It is null when no room is selected.
        /// </summary>
        public HospedagemDto Hospedagem { get { return GetProperty(() => Hospedagem); } set { SetProperty(() => Hospedagem, value); } }

        /// <summary>
        /// Status text built in Preencher for the selected room's type. It is empty for types
        /// Preencher does not list.
        /// </summary>
        public string QuartoLivre { get { return GetProperty(() => QuartoLivre); } set { SetProperty(() => QuartoLivre, value); } }

        /// <summary>
        /// The selected room's number, or 0 when no room is selected.
        /// </summary>
        public long NumeroQuarto { get { return GetProperty(() => NumeroQuarto); } set { SetProperty(() => NumeroQuarto, value); } }

        /// <summary>
        /// Parameterless form used by F9Command. An empty list means the DAV-OS carries only the
        /// daily-rate item.
        /// </summary>
        public async Task GerarDavOs() => await GerarDavOs(new List<ProdutosConsumidosQuartoViewModel>());

        /// <summary>
        /// Builds a DAV-OS from the consumed products and the daily rate. It reloads the
        /// hospedagem, confirms a repeat, requires a service and a guest with a document, creates
        /// one movement item per product and one for the daily rate, generates the document, saves
        /// its number in the hospedagem with a history entry, and then opens the movement list. Any
        /// exception is caught and shown through HelperException.
        /// </summary>
        public async Task GerarDavOs(IEnumerable<ProdutosConsumidosQuartoViewModel> itensConsumidosNoQuarto,
                                     bool navegarNaLista = false)
        {
            try
            {
                HospedagemDto hospedagemAtualizada = await _service.Canal((IHospedagemModuleService x) => x.ObterHospedagemReferencia(Hospedagem.Id));

                // The format pads the number to nine digits, so 1234 shows as 000001234. Any
                // answer other than Yes ends the method.
                if (hospedagemAtualizada.DavOsGerado > 0 && DialogoFactory.MostrarDialogoSimNao(string.Format("Essa hospedagem já gerou o DAV-OS: {0:000000000}. Prosseguir?", Hospedagem.DavOsGerado)) != MessageBoxResult.Yes) return;

                // Informational only, and execution continues. The amount is subtracted from the
                // new discount further down.
                if (hospedagemAtualizada.TotalDescontoJaAplicado > 0) DialogoFactory.MostrarDialogoConfirma(string.Format("Desconto já aplicado através do pré-pagamento R${0}.", hospedagemAtualizada.TotalDescontoJaAplicado.FormatarCampoValor()));

                // A null service and a null-object service are both treated as not informed.
                if (hospedagemAtualizada.Servico.IsNull() || hospedagemAtualizada.Servico.Is<ProdutoServicoEmpresaDtoNull>())
                {
                    DialogoFactory.MostrarDialogoConfirma("Serviço não informado!");                   
                    return;
                }

                // Stops when the guest list exists but no guest has a PessoaDocumento.
                if (hospedagemAtualizada.Hospedes?.Count(x => !x.PessoaDocumento.IsNullOrEmpty()) == 0)
                {
                    DialogoFactory.MostrarDialogoConfirma("Adicione uma pessoa com documento para ser responsável pelo DAV-OS.");
                    
                    return;
                }

                // Only guests with a document are offered, listed by PessoaNome. Cancelling
                // returns null, which ends the method on the next check.
                ClienteComandaDto dialogoComboBox = DialogoFactory.MostrarDialogoComboBox("Informe qual pessoa será responsável pelo documento:", 
                                                                                          "Pessoas", hospedagemAtualizada.Hospedes?.Where(x => !x.PessoaDocumento.IsNullOrEmpty()), "PessoaNome");

                if (dialogoComboBox.IsNull()) return;

                PessoaDto pessoaResponsavelDavOs = _service.Canal((IHospedagemModuleService service) => service.ObterPessoa(dialogoComboBox));

                // The logged-in company's person record, used as EmpresaMovimentacao on every
                // item.
                PessoaDto empresa = ObterEmpresa();

                List<ItemDto> itensDto = new List<ItemDto>();

                // Deferred filter keeping only products with a consumed quantity above zero. It is
                // evaluated again at each use, including the Select that stores the consumed
                // items.
                IEnumerable<ProdutosConsumidosQuartoViewModel> itensConsumidosQuarto = itensConsumidosNoQuarto.Where(x => x.ProdutosConsumidosQuarto.QuantidadeConsumida > decimal.Zero);

                    if (itensConsumidosQuarto.Any())
                        foreach (ProdutosConsumidosQuartoViewModel consumidosQuartoDto in itensConsumidosQuarto)
                        {
                            // Looks up the product by reference to get the stock Id of its first
                            // ProdutoServicoEmpresa entry.
                            IEnumerable<ProdutoServicoEmpresaDto> estoqueProdutoServicoEmpresaLista = _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoServicoEmpresaPorId(new[] { consumidosQuartoDto.ProdutosConsumidosQuarto.ProdutoReferencia }));

                            // The consumed quantity goes in Estoque.Quantidade while
                            // QuantidadeInformada is 1, and the price comes from the view model's
                            // PrecoUnitario.
                            ItemDto item = new ItemDto()
                            {
                                ProdutoServicoEmpresaReferencia = consumidosQuartoDto.ProdutosConsumidosQuarto.ProdutoReferencia,
                                QuantidadeInformada = 1,
                                Estoque = new EstoqueDto
                                {
                                    Id = estoqueProdutoServicoEmpresaLista.FirstOrDefault().ProdutoEmpresa.Estoque.Id,
                                    Quantidade = consumidosQuartoDto.ProdutosConsumidosQuarto.QuantidadeConsumida
                                },
                                EmpresaMovimentacao = empresa,
                                PrecoUnitarioInformado = consumidosQuartoDto.PrecoUnitario,
                                PessoaMovimentacao = pessoaResponsavelDavOs,
                                TipoMovimentacao = TipoMovimentacao.Saida,
                                CalculadoPeloSistema = true,
                                DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia
                            };

                            // .Result waits on the returned Task before continuing.
                            ItemDto itens = _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(service => service.CriarItemMovimentacao(item)).Result;

                            // A null-object item ends the method before GerarDavOsHospedagem is
                            // called, so no document is generated.
                            if (itens.Is<ItemDtoNull>()) return;

                            // Items are numbered 1, 2, ... in creation order. With two products,
                            // they get 1 and 2 and the daily-rate item gets 3.
                            itens.Numero = itensDto.Count + 1;

                            itensDto.Add(itens);
                        }

                // Pre-payment counts as a discount only when the setting is on and it is above
                // zero and below TotalDiaria. Example: pre-payment 100 with daily total 300 gives
                // 100, while pre-payment 300 with daily total 300 gives 0.
                decimal descontoPre = DadosSistema.UtilizarPrePagoComoDescontoHospedagem && hospedagemAtualizada.TotalPrePagamento > 0 && hospedagemAtualizada.TotalPrePagamento < hospedagemAtualizada.TotalDiaria ?
                    hospedagemAtualizada.TotalPrePagamento : 0;

                // Price is the sum of ValoresDiaria. DescontoDigitado is descontoPre minus the
                // discount already applied, floored at zero. Example: 100 − 40 = 60, and 100 − 100
                // = 0.
                ItemDto servico = new ItemDto
                {
                    ProdutoServicoEmpresaReferencia = hospedagemAtualizada.Servico.Id,
                    QuantidadeInformada = 1,
                    EmpresaMovimentacao = empresa,
                    PessoaMovimentacao = pessoaResponsavelDavOs,
                    Quantidade = 1,
                    PrecoUnitarioInformado = hospedagemAtualizada.ValoresDiaria.Sum(x => x.Valor),
                    TipoMovimentacao = TipoMovimentacao.Saida,
                    CalculadoPeloSistema = true,
                    DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                    DescontoDigitado = descontoPre - hospedagemAtualizada.TotalDescontoJaAplicado < 0 ? 0 : descontoPre - hospedagemAtualizada.TotalDescontoJaAplicado 
                };

                // Records the pre-payment discount as applied, and the record is saved below. A
                // second generation with the same 100 therefore gets a discount of 100 − 100 = 0.
                if (descontoPre > 0) hospedagemAtualizada.TotalDescontoJaAplicado = descontoPre;

                // .Result waits on the Task. A null-object result ends the method at the next
                // check.
                ItemDto diaria = _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(service => service.CriarItemMovimentacao(servico)).Result;

                if (diaria.Is<ItemDtoNull>()) return;

                diaria.Numero = itensDto.Count + 1;

                itensDto.Add(diaria);

                // The server builds the DAV-OS from the hospedagem, the numbered items and the
                // chosen responsible person.
                MovimentacaoDto davOs = await _service.Canal((IHospedagemModuleService service) => service.GerarDavOsHospedagem(hospedagemAtualizada, itensDto, pessoaResponsavelDavOs));

                // Storing both the number and the Id lets PodeNavegarDavOs and NavegarDavOs find
                // the document later.
                hospedagemAtualizada.DavOsGerado = davOs.Numero;
                hospedagemAtualizada.DavOsReferencia = davOs.Id;

                Lista<HistoricoHospedagemDto> historicoLista = new Lista<HistoricoHospedagemDto>();
                // This entry keeps the current situation code and records the event only in its
                // Titulo. It is built from the local Hospedagem's history.
                historicoLista.Adicionar(Hospedagem.HistoricoHospedagem);
                historicoLista.Adicionar(new HistoricoHospedagemDto
                {
                    DataHora = DateTime.Now,
                    Usuario = $"{DadosSistema.NomeUsuario}",
                    Titulo = $"Gerado DAV-OS número {davOs.Numero}",
                    NovaSituacaoQuarto = new SituacaoHospedagemDto
                    {
                        Codigo = Hospedagem.SituacaoHospedagem.Codigo,
                        Descricao = Hospedagem.SituacaoHospedagem.Descricao,
                        Cor = Hospedagem.SituacaoHospedagem.Cor
                    },
                    IsCheckOut = false
                });

                hospedagemAtualizada.HistoricoHospedagem = historicoLista.Itens;
                // Only products with quantity above zero are stored as consumed in the room.
                hospedagemAtualizada.ItensConsumidosNoQuarto = itensConsumidosQuarto.Select(x => x.ProdutosConsumidosQuarto);

                hospedagemAtualizada = await DadosSistema.GetService().Canal((IHospedagemModuleService service) => service.AtualizarHospedagem(hospedagemAtualizada));

                // Re-runs the left list's search so the room shows the generated DAV-OS.
                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute(1);

                // When the settings require an open shift for financial movements and none is
                // open, the method stops here, after everything has already been saved.
                if (DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor && !DadosSistema.TurnoAberto) return;

                // Targets MovimentacaoSaidaListaView with an empty callback. Identificador carries
                // the new document's Id.
                SelecaoCommandParameter<MovimentacaoDto> parameters = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", (movimentacao) => { }, true);
                parameters.AdicionarParametro("Identificador", davOs.Id);

                _navegarMovimentacao(parameters);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Enabled only when the selected room's hospedagem has a generated DAV-OS number above
        /// zero. Unlike most checks, it ignores PesquisandoQuartos.
        /// </summary>
        private bool PodeNavegarDavOs() => _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.PossuiItemSelecionado &&
                                           _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Hospedagem.DavOsGerado > 0;

        /// <summary>
        /// Opens the movement list at the room's DAV-OS. When no reference Id is stored, the DAV-OS
        /// number is also passed as InformacaoPesquisa, so the list has a search term.
        /// </summary>
        public void NavegarDavOs()
        {
            SelecaoCommandParameter<MovimentacaoDto> parameters = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", (movimentacao) => { }, true);

            if (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Hospedagem.DavOsReferencia.IsNullOrEmpty())
                parameters.AdicionarParametro("InformacaoPesquisa", $"{_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Hospedagem.DavOsGerado}");
            
            parameters.AdicionarParametro("Identificador", $"{_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Hospedagem.DavOsReferencia.ToStringEmptyWhenNull()}");
            _navegarMovimentacao(parameters);
        }

        /// <summary>
        /// Fetches the logged-in company's person record by Id. This is a synchronous call.
        /// </summary>
        private PessoaDto ObterEmpresa() => _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));

        /// <summary>
        /// Needs the ManterDavOs permission on MovimentacaoSaida, the ability to run the
        /// Administrador or AdministradorIndustria function, a loaded hospedagem with situation
        /// code 3 or 2, and no search running.
        /// </summary>
        private bool PodeGerarDavOs() => (DadosSistema.VerificarPermissao<MovimentacaoSaida, ManterDavOs>() &&
                                            DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria))) &&
                                                Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>() &&
                                                (new[] { 3, 2 }.Contains(Hospedagem.SituacaoHospedagem.Codigo) &&
                                                 !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos);

        /// <summary>
        /// Refreshes the hospedagem through AtualizarDtoAsync before filling the history panel, so
        /// the panel shows the server's latest entries.
        /// </summary>
        private async Task AbrirHistorico()
        {
            HospedagemDto hospedagemAtualizada = await _service.Canal((IHospedagemModuleService service) => service.AtualizarDtoAsync(Hospedagem));

            _seletorDireito.Get<PainelDireitoHistorico>().Preencher(hospedagemAtualizada);
            _seletorDireito.Selecionar<PainelDireitoHistorico>();
        }

        /// <summary>
        /// Needs a loaded hospedagem and no search running. The room type does not matter.
        /// </summary>
        private bool PodeAbrirHistorico() => (Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>() && !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos);

        /// <summary>
        /// Same refresh-then-fill pattern as AbrirHistorico, but for the print panel.
        /// </summary>
        private async Task Imprimir()
        {
            HospedagemDto hospedagemAtualizada = await _service.Canal((IHospedagemModuleService service) => service.AtualizarDtoAsync(Hospedagem));

            _seletorDireito.Get<PainelDireitoImprimir>().Preencher(hospedagemAtualizada);
            _seletorDireito.Selecionar<PainelDireitoImprimir>();
        }

        /// <summary>
        /// Allowed for occupied, pre-reserved or reserved rooms that have a loaded hospedagem,
        /// while no search is running.
        /// </summary>
        private bool PodeImprimir() => (Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>() &&
                                        (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoOcupadoViewModel>() ||
                                         _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoPreReservadoViewModel>() ||
                                         _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoReservadoViewModel>()) &&
                                         !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos);

        /// <summary>
        /// Allowed only when the selected room's hospedagem has situation code 3 and no search is
        /// running.
        /// </summary>
        private bool PodeAdicionarItens() => _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.PossuiItemSelecionado &&
                                                !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos &&
                                                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Hospedagem.SituacaoHospedagem.Codigo == 3;

        /// <summary>
        /// Chooses where restaurant items are charged. Without any guest comanda, it offers to
        /// charge the room number with an empty PessoaDtoNull. Otherwise the user picks a comanda,
        /// and its guest becomes the customer.
        /// </summary>
        private async Task AdicionarItens()
        {
            QuartoViewModel quartoSelecionado = _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado;

            // A comanda of 0 counts as no comanda, so only guests with a non-zero comanda are
            // considered.
            if (!quartoSelecionado.Hospedagem.Hospedes.Where(x => !x.Comanda.Equals(0)).Any())
            {
                if (DialogoFactory.MostrarDialogoSimNao("Não foram localizadas comandas ou clientes cadastrados nessa hospedagem, o lançamento será efetuado no número do quarto, deseja continuar?") != MessageBoxResult.Yes) return;
                await NavegarRestaurante(quartoSelecionado.Numero, new PessoaDtoNull());
                return;
            }

            ClienteComandaDto dialogoComboBox = DialogoFactory.MostrarDialogoComboBox("Informe em qual comanda os itens serão lançados:", "Comandas", quartoSelecionado.Hospedagem.Hospedes.Where(x => x.Comanda != 0), "Comanda");

            if (dialogoComboBox.IsNull()) return;

            // A guest with a PessoaReferencia is loaded from the server. Otherwise a PessoaDto is
            // built from the name and document stored on the guest.
            PessoaDto pessoa = !dialogoComboBox.PessoaReferencia.IsNullOrEmpty()
                                ? _service.Canal((IPessoaModuleService service) => service.ObterPessoaPorId(dialogoComboBox.PessoaReferencia))
                                : new PessoaDto { Nome = dialogoComboBox.PessoaNome, CpfCnpjFormatado = dialogoComboBox.PessoaDocumento };

            await NavegarRestaurante(dialogoComboBox.Comanda, pessoa);
        }

        /// <summary>
        /// Opens RestauranteView for one comanda, first checking it against the configured limit.
        /// Only the hospedagem's items already charged to that comanda are passed on.
        /// </summary>
        public async Task NavegarRestaurante(int comanda, PessoaDto pessoaDto)
        {
            // A limit of 0 disables the check. Example: with a limit of 50, comanda 51 is rejected
            // and comanda 50 is accepted.
            if (DadosSistema.ConfiguracaoDto.Saida.NumeroMaximoMesasContasCliente.Valor > 0 && comanda.ToInt() > DadosSistema.ConfiguracaoDto.Saida.NumeroMaximoMesasContasCliente.Valor)
            {
                DialogoFactory.MostrarDialogoConfirma("Número informado fora do limite estabelecido", true);
                return;
            }

            // Reloaded by Id, so the items and room passed to the restaurant are current.
            HospedagemDto hospedagemAtualizada = await _service.Canal((IHospedagemModuleService x) => x.ObterHospedagemReferencia(Hospedagem.Id));
            NavigationParameters parametros = new NavigationParameters();
            parametros.Add("Comanda", comanda.ToStringOrEmpty());
            parametros.Add("Quarto", hospedagemAtualizada.Quarto);
            // Example: for comanda 7, only items whose NumeroMesaConta equals 7 are passed.
            parametros.Add("Itens", hospedagemAtualizada.Itens.Where(x => x.NumeroMesaConta.Equals(comanda)));
            parametros.Add("PessoaComanda", pessoaDto);

            _navegar("RestauranteView", (navigationResult) => { }, parametros);
            // Published after the navigation request so the logo is hidden while the restaurant
            // view is open.
            _eventPublisher.Publish(new OcultarLogo(true));
        }

        /// <summary>
        /// Chooses the edit panel from the refreshed hospedagem's state. Reserved or pre-reserved
        /// stays go to the reservation form with comanda editing enabled. Codes 10 and 8 go to the
        /// maintenance panel. Everything else goes to the hospedagem form.
        /// </summary>
        private async Task Editar()
        {
            HospedagemDto hospedagemAtualizada = await _service.Canal((IHospedagemModuleService x) => x.AtualizarDtoAsync(Hospedagem));

            if (hospedagemAtualizada.IsReservadoPreReservado)
            {
                _seletorDireito.Get<PainelFichaReservaHospedagem>().ProjetarHospedagem(hospedagemAtualizada);
                _seletorDireito.Get<PainelFichaReservaHospedagem>().SetarPodeAlterarComanda();
                _seletorDireito.Selecionar<PainelFichaReservaHospedagem>();
            }
            else if (hospedagemAtualizada.SituacaoHospedagem.Codigo == 10 || hospedagemAtualizada.SituacaoHospedagem.Codigo == 8)
            {
                _seletorDireito.Get<PainelDireitoManutencao>().PreencherQuarto(hospedagemAtualizada);
                _seletorDireito.Selecionar<PainelDireitoManutencao>();
            }
            else
            {
                _seletorDireito.Get<PainelFichaHospedagem>().ProjetarHospedagem(hospedagemAtualizada);
                _seletorDireito.Selecionar<PainelFichaHospedagem>();
            }
        }

        /// <summary>
        /// Needs a loaded hospedagem, no search running, and a history with no checkout entry. A
        /// null history keeps the command disabled.
        /// </summary>
        private bool PodeEditar() => (Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>() && !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos) &&
                                     (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos?.ItemSelecionado?.Hospedagem?.HistoricoHospedagem?.Any(x => x.IsCheckOut) == false);

        /// <summary>
        /// Only reserved or pre-reserved rooms can be cancelled.
        /// </summary>
        private bool PodeCancelar() => _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.PossuiItemSelecionado &&
                                        (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoPreReservadoViewModel>() ||
                                        _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoReservadoViewModel>()) &&
                                             !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos;

        /// <summary>
        /// Asks for confirmation, collects a justification into observacao, writes a code 5 entry
        /// with that text, and saves. Unlike the re-reading actions, it works on the local
        /// Hospedagem without fetching it first.
        /// </summary>
        public async Task Cancelar()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja cancelar a hospedagem?") != MessageBoxResult.Yes) return;

            string observacao = "";

            // observacao is passed by ref, so whatever the user types becomes the entry's
            // Observacao.
            DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", "Informe uma justificativa para cancelar a hospedagem", null, false, false, true);

            SituacaoQuarto situacaoHospedagem = SituacoesQuartos.ObterPorCodigo(5);
            Lista<HistoricoHospedagemDto> historicoLista = new Lista<HistoricoHospedagemDto>();
            historicoLista.Adicionar(Hospedagem.HistoricoHospedagem);
            historicoLista.Adicionar(new HistoricoHospedagemDto
            {
                DataHora = DateTime.Now,
                Usuario = $"{DadosSistema.NomeUsuario}",
                NovaSituacaoQuarto = new SituacaoHospedagemDto
                {
                    Codigo = situacaoHospedagem.Codigo,
                    Descricao = situacaoHospedagem.Descricao,
                    Cor = situacaoHospedagem.Cor
                },
                SituacaoAntiga = Hospedagem.SituacaoHospedagem.Descricao,
                Observacao = observacao,
                IsCheckOut = false
            });
            Hospedagem.HistoricoHospedagem = historicoLista.Itens;
            Hospedagem.SituacaoHospedagem.Codigo = situacaoHospedagem.Codigo;

            // The saved copy replaces Hospedagem before the left panel is refreshed with it.
            Hospedagem = await _service.Canal((IHospedagemModuleService x) => x.AtualizarHospedagem(Hospedagem));

            AtualizarPainelEsquerdo(Hospedagem);
        }

        /// <summary>
        /// Only reserved or pre-reserved rooms can be checked in.
        /// </summary>
        private bool PodeHospedar() => _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.PossuiItemSelecionado &&
                                        (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoReservadoViewModel>() ||
                                         _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoPreReservadoViewModel>()) &&
                                             !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos;

        /// <summary>
        /// True when the new period overlaps the stored one. Example: stored 10–15 and new 12–20
        /// match the first clause. Stored 10–12 and new 12–14 fail all four clauses, because every
        /// comparison against the shared day 12 is strict, so back-to-back periods do not count as
        /// overlapping.
        /// </summary>
        public static bool VerificarPeriodos(DateTime dataInicialCadastrada, DateTime dataFinalCadastrada, DateTime dataInicialNova, DateTime dataFinalNova) => (dataInicialCadastrada < dataInicialNova && dataInicialNova < dataFinalCadastrada) ||
                                                                                                                                                                  (dataInicialCadastrada < dataFinalNova && dataFinalNova <= dataFinalCadastrada) ||
                                                                                                                                                                  (dataInicialNova < dataInicialCadastrada && dataFinalNova > dataFinalCadastrada) ||
                                                                                                                                                                  (dataInicialCadastrada < dataFinalNova && dataInicialNova < dataFinalCadastrada);

        /// <summary>
        /// Checks in a reservation after confirmation. It refuses when another reservation for the
        /// same room covers today, warns when the expected check-in is still in the future, and
        /// then opens the hospedagem form with the refreshed copy. Nothing is saved here.
        /// </summary>
        public async Task Hospedar()
        {
            QuartoViewModel quartoSelecionado = _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado;

            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja hospedar?") == MessageBoxResult.Yes)
            {
                // .Result waits for the room's reservations before the overlap check.
                IEnumerable<HospedagemDto> listaHospedagem = _service.Canal((IHospedagemModuleService x) => x.ObterReservasPorNumeroQuarto(quartoSelecionado.Numero)).Result;
                if (listaHospedagem.Any())
                    if (listaHospedagem.Where(x => x.Id != quartoSelecionado.Id.ToString()).Any(x => VerificarPeriodos(x.DataInicialHospedagem, x.DataFinalHospedagem, DateTime.Now.Date, DateTime.Now.ToFinalDia())))
                    {
                        DialogoFactory.MostrarDialogoConfirma("O quarto está ocupado.");
                        return;
                    }

                // A warning only. The form still opens.
                if (quartoSelecionado.Hospedagem.PrevisaoCheckIn > DateTime.Now)
                    DialogoFactory.MostrarDialogoConfirma("A previsão de check-in é superior a data atual. Verifique!");

                HospedagemDto hospedagemAtualizada = await _service.Canal((IHospedagemModuleService x) => x.ObterHospedagemReferencia(Hospedagem.Id));

                _seletorDireito.Get<PainelFichaHospedagem>().ProjetarHospedagem(hospedagemAtualizada);
                _seletorDireito.Get<PainelFichaHospedagem>().SetarPodeAlterarComanda();
                // Reservation details come from the local Hospedagem, while the projected data
                // comes from the refreshed copy.
                _seletorDireito.Get<PainelFichaHospedagem>().SetarInformacoesReserva(Hospedagem);
                _seletorDireito.Selecionar<PainelFichaHospedagem>();
            }
        }

        /// <summary>
        /// Allowed for occupied rooms, rooms awaiting cleaning and rooms in cleaning, when the user
        /// has the checkout permission, no search is running and there is no checkout entry yet.
        /// </summary>
        private bool PodeEfetuarCheckOut() => _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.PossuiItemSelecionado &&
                                              (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoOcupadoViewModel>() ||
                                               _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoAguardandoLimpezaViewModel>() ||
                                               _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoLimpezaViewModel>()) &&
                                               (DadosSistema.VerificarPermissao<Hospedagem, PermitirRealizarChekOut>() &&
                                                 !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos &&
                                                 !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Hospedagem.HistoricoHospedagem.Any(x => x.IsCheckOut));

        /// <summary>
        /// Only fills the checkout panel with the refreshed hospedagem and shows it. The hospedagem
        /// is not changed here.
        /// </summary>
        public async Task EfetuarCheckOut()
        {
            HospedagemDto hospedagemAtualizada = await _service.Canal((IHospedagemModuleService x) => x.ObterHospedagemReferencia(Hospedagem.Id));

            _seletorDireito.Get<PainelDireitoCheckOut>().Preencher(hospedagemAtualizada);
            _seletorDireito.Selecionar<PainelDireitoCheckOut>();
        }

        /// <summary>
        /// Only a room awaiting cleaning can start cleaning.
        /// </summary>
        private bool PodeIniciarLimpeza() => _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.PossuiItemSelecionado &&
                                              _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoAguardandoLimpezaViewModel>() &&
                                              !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos;

        /// <summary>
        /// Writes a code 4 entry on the local Hospedagem without re-reading it, saves, and
        /// refreshes the left panel.
        /// </summary>
        public async Task IniciarLimpeza()
        {
            SituacaoQuarto situacaoHospedagem = SituacoesQuartos.ObterPorCodigo(4);
            Lista<HistoricoHospedagemDto> historicoLista = new Lista<HistoricoHospedagemDto>();
            historicoLista.Adicionar(Hospedagem.HistoricoHospedagem);
            historicoLista.Adicionar(new HistoricoHospedagemDto
            {
                DataHora = DateTime.Now,
                Usuario = $"{DadosSistema.NomeUsuario}",
                Titulo = "Alteração de status",
                NovaSituacaoQuarto = new SituacaoHospedagemDto
                {
                    Codigo = situacaoHospedagem.Codigo,
                    Descricao = situacaoHospedagem.Descricao,
                    Cor = situacaoHospedagem.Cor
                },
                SituacaoAntiga = Hospedagem.SituacaoHospedagem.Descricao,
                IsCheckOut = false
            });
            Hospedagem.HistoricoHospedagem = historicoLista.Itens;
            Hospedagem.SituacaoHospedagem.Codigo = situacaoHospedagem.Codigo;

            Hospedagem = await _service.Canal((IHospedagemModuleService service) => service.AtualizarHospedagem(Hospedagem));

            AtualizarPainelEsquerdo(Hospedagem);
        }

        /// <summary>
        /// Three independent routes to true. The first two look only at the history and skip the
        /// search and type checks. The first needs a first entry with code 8 and a last entry with
        /// code 4. The second needs a first entry with code 4, 9 or 10. The third needs a cleaning
        /// room with a checkout entry while no search is running.
        /// </summary>
        private bool PodeDeixarLivre()
        {
            if ((_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos?.ItemSelecionado?.Hospedagem?.HistoricoHospedagem?.FirstOrDefault()?.NovaSituacaoQuarto?.Codigo.Equals(8)).GetValueOrDefault() &&
                (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos?.ItemSelecionado?.Hospedagem?.HistoricoHospedagem?.LastOrDefault()?.NovaSituacaoQuarto?.Codigo.Equals(4)).GetValueOrDefault())
                return true;

            if ((_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos?.ItemSelecionado?.Hospedagem?.HistoricoHospedagem?.FirstOrDefault()?.NovaSituacaoQuarto?.Codigo.Equals(4)).GetValueOrDefault() ||
                (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos?.ItemSelecionado?.Hospedagem?.HistoricoHospedagem?.FirstOrDefault()?.NovaSituacaoQuarto?.Codigo.Equals(9)).GetValueOrDefault() ||
                (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos?.ItemSelecionado?.Hospedagem?.HistoricoHospedagem?.FirstOrDefault()?.NovaSituacaoQuarto?.Codigo.Equals(10)).GetValueOrDefault())
                return true;

            if (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.PossuiItemSelecionado &&
                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoLimpezaViewModel>() &&
                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Hospedagem.HistoricoHospedagem.Any(x => x.IsCheckOut) &&
                !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos)
                return true;
            return false;
        }

        /// <summary>
        /// After confirmation, writes a code 7 entry that also records the current user in
        /// UsuarioEfetuouLimpeza, and saves it.
        /// </summary>
        public async Task TerminarLimpezaEDeixarLivre()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja deixar o quarto livre?") == MessageBoxResult.Yes)
            {
                SituacaoQuarto situacaoHospedagem = SituacoesQuartos.ObterPorCodigo(7);
                Lista<HistoricoHospedagemDto> historicoLista = new Lista<HistoricoHospedagemDto>();
                historicoLista.Adicionar(Hospedagem.HistoricoHospedagem);
                historicoLista.Adicionar(new HistoricoHospedagemDto
                {
                    DataHora = DateTime.Now,
                    Usuario = $"{DadosSistema.NomeUsuario}",
                    Titulo = "Alteração de status",
                    NovaSituacaoQuarto = new SituacaoHospedagemDto
                    {
                        Codigo = situacaoHospedagem.Codigo,
                        Descricao = situacaoHospedagem.Descricao,
                        Cor = situacaoHospedagem.Cor
                    },
                    SituacaoAntiga = Hospedagem.SituacaoHospedagem.Descricao,
                    UsuarioEfetuouLimpeza = DadosSistema.NomeUsuario,
                    IsCheckOut = false
                });
                Hospedagem.HistoricoHospedagem = historicoLista.Itens;
                Hospedagem.SituacaoHospedagem.Codigo = situacaoHospedagem.Codigo;

                Hospedagem = await _service.Canal((IHospedagemModuleService service) => service.AtualizarHospedagem(Hospedagem));

                // In map mode the saved hospedagem is removed from the map, and the list search is
                // not re-run. In list mode only the search runs.
                if (_seletorEsquerdo.Painel.Is<PainelEsquerdoMapaQuartos>())
                    _seletorEsquerdo.Get<PainelEsquerdoMapaQuartos>().Remover(Hospedagem);
                else
                    _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute(1);
            }
        }

        /// <summary>
        /// Allowed for pre-reserved, reserved or occupied rooms while no search is running.
        /// </summary>
        private bool PodeTransferirQuarto() => _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.PossuiItemSelecionado &&
                                               (_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoPreReservadoViewModel>() ||
                                                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoReservadoViewModel>() ||
                                                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoOcupadoViewModel>()) &&
                                                    !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos;

        /// <summary>
        /// Moves the stay to a room with no hospedagem in the same period. For occupied rooms it
        /// also moves the restaurant items and then asks what to do with the room left behind.
        /// Declining the first question only re-runs the list search.
        /// </summary>
        public async Task TransferirQuarto()
        {
            bool quartoOcupado = _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoOcupadoViewModel>();
            int quartoHospedagemOrigem = 0;

            // The origin room is kept only for occupied rooms, and a value of 0 skips the
            // follow-up question at the end.
            if (quartoOcupado) quartoHospedagemOrigem = Hospedagem.Quarto;

            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja transferir de quarto?") == MessageBoxResult.Yes)
            {
                // Reservations use the expected check-in and check-out dates. Stays already in
                // progress use their actual dates.
                DateTime dataInicial = Hospedagem.IsReservadoPreReservado ? Hospedagem.DataPrevisaoCheckIn : Hospedagem.DataInicialHospedagem;
                DateTime dataFinal = Hospedagem.IsReservadoPreReservado ? Hospedagem.DataPrevisaoCheckOut : Hospedagem.DataFinalHospedagem;

                var hospedagemAtualizada = await _service.Canal((IHospedagemModuleService x) => x.ObterHospedagemReferencia(Hospedagem.Id));
                var hospedagens = await _service.Canal((IHospedagemModuleService x) => x.ObterHospedagensPorData(dataInicial, dataFinal, 99, false));

                // Every room linked to any grouping is a candidate.
                var locacoesQuarto = _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().AgrupamentosQuartos.Itens.SelectMany(x => x.QuartosVinculados).ToList();

                // Rooms with a hospedagem in the period are removed. Example: candidates 101, 102
                // and 103 with 102 taken leave 101 and 103, listed as "101 (Livre)" and "103
                // (Livre)".
                var listaQuartosLivres = locacoesQuarto.Except(hospedagens.Select(x => x.Quarto));

                Lista<KeyValuePair<string, int>> listaLivres = new Lista<KeyValuePair<string, int>>();
                foreach (var item in listaQuartosLivres)
                    listaLivres.Adicionar(new KeyValuePair<string, int>($"{item} (Livre)", item));

                KeyValuePair<string, int> novoQuarto = DialogoFactory.MostrarDialogoComboBox("Informe o novo quarto", "Quartos livres", listaLivres.Itens, "Key");

                // Cancelling the dialog yields a default pair whose Value is 0. All rooms are then
                // reloaded and nothing is changed.
                if (novoQuarto.Value == 0)
                {
                    await _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PreencherTodos();
                    return;
                }

                // The entry keeps the current situation code, and its Observacao records the
                // origin and destination rooms.
                Lista<HistoricoHospedagemDto> historicos = new Lista<HistoricoHospedagemDto>();
                historicos.Adicionar(Hospedagem.HistoricoHospedagem);
                historicos.Adicionar(new HistoricoHospedagemDto
                {
                    DataHora = DateTime.Now,
                    Usuario = $"{DadosSistema.NomeUsuario}",
                    Titulo = "Transferência de quarto",
                    NovaSituacaoQuarto = new SituacaoHospedagemDto
                    {
                        Codigo = Hospedagem.SituacaoHospedagem.Codigo,
                        Descricao = Hospedagem.SituacaoHospedagem.Descricao,
                        Cor = Hospedagem.SituacaoHospedagem.Cor
                    },
                    Observacao = $"Transferido do quarto {Hospedagem.Quarto} para o quarto {novoQuarto.Value}.",
                    SituacaoAntiga = Hospedagem.SituacaoHospedagem.Descricao,
                    IsCheckOut = false
                });


                List<ItemMesaContaDto> itensQuartoNovo = new List<ItemMesaContaDto>();

                // Items are moved only for occupied rooms, one item per call, and the first item
                // returned by each call is kept.
                if (quartoOcupado && hospedagemAtualizada.Itens.Any())
                    foreach (var itemMesaContaDto in hospedagemAtualizada.Itens)
                    {
                        // When any guest has a comanda, each item keeps its own comanda. Otherwise
                        // it goes to the new room number. Example: with no comandas and new room
                        // 205, items move to account 205.
                        var comanda = hospedagemAtualizada.Hospedes.Where(x => !x.Comanda.Equals(0)).Any() ? itemMesaContaDto.NumeroMesaConta : novoQuarto.Value;
                        var itemLancadoRestaurante = await DadosSistema.GetService().Canal((IRestauranteModuleService service) => service.TransferirItensMesaConta(new[] { itemMesaContaDto }, comanda, false, novoQuarto.Value));

                        itensQuartoNovo.Add(itemLancadoRestaurante.FirstOrDefault());
                    }

                Hospedagem.Itens = new List<ItemMesaContaDto>();

                Hospedagem.Itens = itensQuartoNovo;
                Hospedagem.Quarto = novoQuarto.Value;
                // The new grouping is the first one whose linked rooms include the new room.
                Hospedagem.AgrupamentoReferencia = _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().AgrupamentosQuartos.Itens.FirstOrDefault(x => x.QuartosVinculados.Contains(novoQuarto.Value)).Id;
                // Service, travel reason and transport are taken from the server copy, so the save
                // does not write stale values for them.
                Hospedagem.Servico = hospedagemAtualizada.Servico;
                Hospedagem.MotivoViagem = hospedagemAtualizada.MotivoViagem;
                Hospedagem.MeioTransporte = hospedagemAtualizada.MeioTransporte;
                Hospedagem.HistoricoHospedagem = historicos.Itens;

                // The saved copy replaces Hospedagem, and the list is then positioned on the new
                // room number.
                Hospedagem = await _service.Canal((IHospedagemModuleService service) => service.AtualizarHospedagem(Hospedagem));
                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.Posicionar(x => x.Numero.Equals(Hospedagem.Quarto));

                // Options 1, 2 and 3 carry their own labels. Option 2 writes a new
                // awaiting-cleaning record for the origin room. Option 3 opens the maintenance
                // panel for it. Option 1 or a cancelled dialog falls to default and leaves the
                // origin room unchanged.
                if (quartoHospedagemOrigem > 0)
                {
                    Lista<KeyValuePair<int, string>> lista = new Lista<KeyValuePair<int, string>>();

                    lista.Adicionar(new KeyValuePair<int, string>(1, "Livre"));
                    lista.Adicionar(new KeyValuePair<int, string>(2, "Aguardando limpeza"));
                    lista.Adicionar(new KeyValuePair<int, string>(3, "Aguardando manutenção"));

                    var dialogo = DialogoFactory.MostrarDialogoComboBox("Informe a situação desejada para o quarto anteriormente ocupado", "Situações disponíveis", lista.Itens, "Value");

                    switch (dialogo.Key)
                    {
                        case 2:
                            await SetarQuartoAguardandoLimpeza(quartoHospedagemOrigem);
                            break;
                        case 3:
                            _seletorDireito.Get<PainelDireitoManutencao>().Preencher(quartoHospedagemOrigem);
                            _seletorDireito.Selecionar<PainelDireitoManutencao>();
                            break;
                        default: break;
                    }
                }

                // After option 2, Hospedagem holds the record SetarQuartoAguardandoLimpeza created
                // for the origin room, so that record is what gets passed here.
                AtualizarPainelEsquerdo(Hospedagem);
            }
            else _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute(1);
        }

        /// <summary>
        /// Creates a new hospedagem for the given room number with code 9 and a single history
        /// entry, saves it with AdicionarHospedagem instead of AtualizarHospedagem, and leaves the
        /// result in Hospedagem.
        /// </summary>
        public async Task SetarQuartoAguardandoLimpeza(int quarto)
        {
            SituacaoQuarto situacaoHospedagem = SituacoesQuartos.ObterPorCodigo(9);

            Hospedagem = new HospedagemDto { Quarto = quarto };
            Lista<HistoricoHospedagemDto> historicoLista = new Lista<HistoricoHospedagemDto>();
            historicoLista.Adicionar(Hospedagem.HistoricoHospedagem);
            historicoLista.Adicionar(new HistoricoHospedagemDto
            {
                DataHora = DateTime.Now,
                Usuario = $"{DadosSistema.NomeUsuario}",
                Titulo = "Alteração de status",
                NovaSituacaoQuarto = new SituacaoHospedagemDto
                {
                    Codigo = situacaoHospedagem.Codigo,
                    Descricao = situacaoHospedagem.Descricao,
                    Cor = situacaoHospedagem.Cor
                },
                SituacaoAntiga = Hospedagem.SituacaoHospedagem.Descricao,
                IsCheckOut = false
            });
            Hospedagem.HistoricoHospedagem = historicoLista.Itens;
            Hospedagem.SituacaoHospedagem.Codigo = situacaoHospedagem.Codigo;

            Hospedagem = await _service.Canal((IHospedagemModuleService service) => service.AdicionarHospedagem(Hospedagem));
        }

        /// <summary>
        /// Only a room awaiting maintenance can start maintenance.
        /// </summary>
        private bool PodeIniciarManutencao() => _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.PossuiItemSelecionado &&
                                                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.ItemSelecionado.Is<QuartoAguardandoManutencaoViewModel>() &&
                                                    !_seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos;

        /// <summary>
        /// Writes a code 8 entry on the local Hospedagem without re-reading it, saves, and
        /// refreshes the left panel.
        /// </summary>
        public async Task IniciarManutencao()
        {
            SituacaoQuarto situacaoHospedagem = SituacoesQuartos.ObterPorCodigo(8);
            Lista<HistoricoHospedagemDto> historicoLista = new Lista<HistoricoHospedagemDto>();
            historicoLista.Adicionar(Hospedagem.HistoricoHospedagem);
            historicoLista.Adicionar(new HistoricoHospedagemDto
            {
                DataHora = DateTime.Now,
                Usuario = $"{DadosSistema.NomeUsuario}",
                Titulo = "Alteração de status",
                NovaSituacaoQuarto = new SituacaoHospedagemDto
                {
                    Codigo = situacaoHospedagem.Codigo,
                    Descricao = situacaoHospedagem.Descricao,
                    Cor = situacaoHospedagem.Cor
                },
                SituacaoAntiga = Hospedagem.SituacaoHospedagem.Descricao,
                IsCheckOut = false
            });
            Hospedagem.HistoricoHospedagem = historicoLista.Itens;
            Hospedagem.SituacaoHospedagem.Codigo = situacaoHospedagem.Codigo;

            Hospedagem = await _service.Canal((IHospedagemModuleService service) => service.AtualizarHospedagem(Hospedagem));

            AtualizarPainelEsquerdo(Hospedagem);
        }

        /// <summary>
        /// The list search is re-run in both modes. When the map is the panel shown, the map also
        /// receives the given hospedagem through Atualizar.
        /// </summary>
        public void AtualizarPainelEsquerdo(HospedagemDto hospedagem)
        {
            if (_seletorEsquerdo.Painel.Is<PainelEsquerdoMapaQuartos>())
            {
                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute(1);
                _seletorEsquerdo.Get<PainelEsquerdoMapaQuartos>().Atualizar(hospedagem);
                return;
            }
            _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute(1);
        }

        /// <summary>
        /// Maps the selected room to the panel's state. A null room gives number 0, a null
        /// Hospedagem and the no-room message. The first matching room type picks the text. Both
        /// maintenance types add MotivoManutencao on a second line. Any other type gets an empty
        /// string.
        /// </summary>
        public void Preencher(QuartoViewModel quarto)
        {
            NumeroQuarto = quarto?.Numero ?? 0;
            Hospedagem = quarto?.Hospedagem;
            QuartoLivre = (quarto.IsNull()) ? "Nenhum quarto selecionado!" :
                                    quarto.Is<QuartoLivreViewModel>() ? "Quarto livre!" :
                                    quarto.Is<QuartoLimpezaViewModel>() ? "Quarto em limpeza!" :
                                    quarto.Is<QuartoAguardandoLimpezaViewModel>() ? "Quarto aguardando limpeza!" :
                                    quarto.Is<QuartoManutencaoViewModel>() ? "Quarto em manutenção! \n" +
                                                                             $"Motivo: {quarto.Hospedagem.MotivoManutencao}" :
                                    quarto.Is<QuartoAguardandoManutencaoViewModel>() ? "Quarto aguardando manutenção! \n" +
                                                                                       $"Motivo: {quarto.Hospedagem.MotivoManutencao}" :
                                    string.Empty;
        }

        public void FecharMethod() { }

        public void Load() { }

        public void UnLoad() { }

        /// <summary>
        /// Always false.
        /// </summary>
        public bool PodeVoltar() => false;

        /// <summary>
        /// Built in the constructor and bound by the view. The setters are public, but nothing in
        /// this class reassigns them.
        /// </summary>
        public ICommand CtrlF5Command { get; set; }
        public ICommand CtrlF6Command { get; set; }
        public ICommand CtrlOCommand { get; set; }
        public ICommand CtrlFCommand { get; set; }
        public ICommand CtrlJCommand { get; set; }
        public ICommand CtrlLCommand { get; set; }
        public ICommand CtrlPCommand { get; set; }
        public ICommand CtrlTCommand { get; set; }

        public ICommand AltMCommand { get; set; }
        public ICommand AltQCommand { get; set; }
        public ICommand AltHCommand { get; set; }
        public ICommand AltLCommand { get; set; }
        public ICommand AltOCommand { get; set; }

        public ICommand F9Command { get; set; }
        public ICommand F2Command { get; set; }

        public ICommand NavegarDavOsCommand { get; set; }
        public ICommand CancelarCommand { get; set; }
    }
}
