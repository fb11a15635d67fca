/*
 * Backs the right-hand panel of the rental map. It holds the rental picked on the left panel and
 * exposes commands that act on it. Each command pairs an action with a Pode... predicate that
 * checks the rental is set, is not the LocacaoDtoNull placeholder, has an allowed situation code
 * and that the left panel is not mid-search. Most actions reload the rental through
 * ILocacaoModuleService, change it, append a HistoricoLocacaoDto entry, save it with
 * AtualizarLocacao and push the result into PainelEsquerdoMapaLocacoes; others fill a sibling
 * right-hand panel and select it. GerarDavOs builds service items, can group other rentals of the
 * same customer and navigates to the generated DAV-OS.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Locacoes;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Locacoes.ViewModels.MapaLocacoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Locacoes.ViewModels.Paineis
{
    /// <summary>
    /// Works as one panel of the right-hand Seletor and reads the selection and search state of
    /// PainelEsquerdoMapaLocacoes through the left-hand Seletor, so both selectors must already
    /// hold those panel types when commands run.
    /// </summary>
    public class PainelDireitoLocacao : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Each command is created once in the constructor; its CanExecute side is the matching
        /// Pode... method, so the predicates are re-read whenever the command system requeries
        /// them.
        /// </summary>
        public ICommand CtrlF6Command { get; set; }
        public ICommand CtrlOCommand { get; set; }
        public ICommand CtrlFCommand { get; set; }
        public ICommand CtrlPCommand { get; set; }
        public ICommand AltHCommand { get; set; }
        public ICommand F9Command { get; set; }
        public ICommand NavegarDavOsCommand { get; set; }
        public ICommand CancelarCommand { get; set; }

        /// <summary>
        /// Gives access to the sibling right-hand panels (print, history, rental form) that several
        /// actions fill and then bring to front.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Source of PainelEsquerdoMapaLocacoes, whose Locacoes.PossuiItemSelecionado and
        /// PesquisandoLocacao flags gate most commands and which receives the saved rentals.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        private readonly IWService _service;
        /// <summary>
        /// Callback that receives a SelecaoCommandParameter pointing at MovimentacaoSaidaListaView;
        /// used by NavegarDavOs and at the end of GerarDavOs.
        /// </summary>
        private readonly Action<object> _navegarMovimentacao;
        /// <summary>
        /// Reset to false at the start of each GerarDavOs run and set to true only when the user
        /// accepts grouping, so the later loop that saves the grouped rentals runs only in that
        /// case.
        /// </summary>
        private bool _gerouDavOsAgrupado;

        public PainelDireitoLocacao(Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo, IWService service, Action<object> navegarMovimentacao)
        {
            _navegarMovimentacao = navegarMovimentacao;
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            _service = service;

            // Evaluated once here from the Locacao/Atualizar permission; it does not change while
            // the panel lives.
            PodeAtualizar = DadosSistema.VerificarPermissao<Locacao, Atualizar>();

            CtrlF6Command = new AsyncCommand(Editar, PodeEditar);
            CtrlPCommand = new AsyncCommand(Imprimir, PodeImprimir);
            CtrlOCommand = new AsyncCommand(EfetivarReservado, PodeEfetivarReservado);
            CtrlFCommand = new AsyncCommand(Devolver, PodeDevolver);
            F9Command = new AsyncCommand(GerarDavOs, PodeGerarDavOs);
            AltHCommand = new AsyncCommand(AbrirHistorico, PodeAbrirHistorico);
            // Uses a plain DelegateCommand because NavegarDavOs only builds a parameter and
            // invokes the callback, with no service call to await.
            NavegarDavOsCommand = new DelegateCommand(NavegarDavOs, PodeNavegarDavOs);
            CancelarCommand = new AsyncCommand(Cancelar, PodeCancelar);
        }

        public bool PodeAtualizar { get { return GetProperty(() => PodeAtualizar); } set { SetProperty(() => PodeAtualizar, value); } }
        public LocacaoDto Locacao { get { return GetProperty(() => Locacao); } set { SetProperty(() => Locacao, value); } }
        public string TextoLocacao { get { return GetProperty(() => TextoLocacao); } set { SetProperty(() => TextoLocacao, value); } }

        /// <summary>
        /// Requires a DAV-OS number above zero on the rental selected in the left list, not on
        /// Locacao itself.
        /// </summary>
        private bool PodeNavegarDavOs()
        {
            return Locacao != null && HelperObject.IsNot<LocacaoDtoNull>(Locacao) && _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.PossuiItemSelecionado &&
                _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.ItemSelecionado.Locacao.DavOsGerado > 0;
        }

        /// <summary>
        /// Opens the outgoing movement list focused on the DAV-OS of the selected rental.
        /// </summary>
        public void NavegarDavOs()
        {
            var navegarDavOs = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", (movimentacao) => { }, true);

            // When the rental has no stored DAV-OS reference, the number is sent as search text
            // instead; e.g. DavOsGerado 42 with an empty reference sends InformacaoPesquisa "42"
            // and an empty Identificador.
            if (HelperString.IsNullOrEmpty(_seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.ItemSelecionado.Locacao.DavOsReferencia))
            {
                navegarDavOs.AdicionarParametro("InformacaoPesquisa", $"{_seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.ItemSelecionado.Locacao.DavOsGerado}");
            }
            // Identificador is added in every case, holding the reference or the empty string from
            // ToStringEmptyWhenNull.
            navegarDavOs.AdicionarParametro("Identificador", $@"{HelperString.ToStringEmptyWhenNull(_seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.ItemSelecionado.Locacao.DavOsReferencia)}");

            _navegarMovimentacao.Invoke(navegarDavOs);
        }

        /// <summary>
        /// Returning a rental is allowed only from situation code 2, with a list selection and no
        /// search in progress.
        /// </summary>
        private bool PodeDevolver()
        {
            if (Locacao != null && HelperObject.IsNot<LocacaoDtoNull>(Locacao) && _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.PossuiItemSelecionado)
            {
                if (Locacao.SituacaoLocacao.Codigo.Equals(2))
                {
                    return !_seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().PesquisandoLocacao;
                }
            }
            return false;
        }

        /// <summary>
        /// Asks for confirmation, reloads the rental so the DAV-OS check uses the server's current
        /// value, and asks a second time when no DAV-OS was generated before calling Finalizar.
        /// </summary>
        private async Task Devolver()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja finalizar a locação?") == MessageBoxResult.Yes)
            {
                var locacaoAtualizada = await _service.Canal<ILocacaoModuleService, Task<LocacaoDto>>(service => service.AtualizarDtoAsync(Locacao));

                if (locacaoAtualizada.DavOsGerado == 0)
                {
                    if (DialogoFactory.MostrarDialogoSimNao("Essa locação não gerou DAV-OS, deseja continuar?") == MessageBoxResult.Yes)
                    {
                        await Finalizar(locacaoAtualizada);
                    }
                }
                else
                {
                    await Finalizar(locacaoAtualizada);
                }
            }
        }

        /// <summary>
        /// Moves the rental to situation code 5, stamps the end date and saves it; the rental is
        /// then removed from the left panel rather than refreshed there.
        /// </summary>
        public async Task Finalizar(LocacaoDto locacaoAtualizada)
        {
            var situacaoLocacao = SituacoesLocacoes.ObterPorCodigo(5);
            // The previous history is copied into a new list and one entry appended, so the saved
            // rental carries the full history plus this change.
            var listaHistoricoLocacao = new Lista<HistoricoLocacaoDto>();
            listaHistoricoLocacao.Adicionar(locacaoAtualizada.HistoricoLocacao);
            listaHistoricoLocacao.Adicionar(new HistoricoLocacaoDto
            {
                DataHora = DateTime.Now,
                Usuario = $"{DadosSistema.NomeUsuario}",
                Titulo = "Alteração de status devolução de locação",
                NovaSituacaoLocacao = new SituacaoLocacaoDto
                {
                    Codigo = situacaoLocacao.Codigo,
                    Descricao = situacaoLocacao.Descricao,
                    Cor = situacaoLocacao.Cor
                },
                SituacaoAntiga = locacaoAtualizada.SituacaoLocacao.Descricao
            });
            locacaoAtualizada.HistoricoLocacao = listaHistoricoLocacao.Itens;

            // Only Codigo is replaced on the existing SituacaoLocacao; its Descricao and Cor keep
            // the old values in this object.
            locacaoAtualizada.SituacaoLocacao.Codigo = situacaoLocacao.Codigo;
            locacaoAtualizada.DataFinalLocacao = DateTime.Now;

            locacaoAtualizada = await _service.Canal<ILocacaoModuleService, Task<LocacaoDto>>(service => service.AtualizarLocacao(locacaoAtualizada));
            // The instance returned by AtualizarLocacao is passed on, not the one built locally.
            _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Remover(locacaoAtualizada);
        }

        /// <summary>
        /// Effectivation is allowed only from situation code 1, with a list selection and no search
        /// in progress.
        /// </summary>
        private bool PodeEfetivarReservado()
        {
            if (Locacao != null && HelperObject.IsNot<LocacaoDtoNull>(Locacao) && _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.PossuiItemSelecionado)
            {
                if (Locacao.SituacaoLocacao.Codigo.Equals(1))
                {
                    return !_seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().PesquisandoLocacao;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs without a confirmation dialog: reload, append a history entry, switch the code to
        /// 2, save, and refresh the rental in place on the left panel.
        /// </summary>
        private async Task EfetivarReservado()
        {
            var locacaoAtualizada = await _service.Canal<ILocacaoModuleService, Task<LocacaoDto>>(service => service.AtualizarDtoAsync(Locacao));
            var situacaoLocacao = SituacoesLocacoes.ObterPorCodigo(2);
            var listaHistoricoLocacao = new Lista<HistoricoLocacaoDto>();
            listaHistoricoLocacao.Adicionar(locacaoAtualizada.HistoricoLocacao);
            listaHistoricoLocacao.Adicionar(new HistoricoLocacaoDto
            {
                DataHora = DateTime.Now,
                Usuario = $"{DadosSistema.NomeUsuario}",
                Titulo = "Alteração de status efetivação de reserva",
                NovaSituacaoLocacao = new SituacaoLocacaoDto
                {
                    Codigo = situacaoLocacao.Codigo,
                    Descricao = situacaoLocacao.Descricao,
                    Cor = situacaoLocacao.Cor
                },
                SituacaoAntiga = locacaoAtualizada.SituacaoLocacao.Descricao
            });
            locacaoAtualizada.HistoricoLocacao = listaHistoricoLocacao.Itens;

            // Set after the history entry is built so SituacaoAntiga still describes the loaded
            // situation.
            locacaoAtualizada.SituacaoLocacao.Codigo = situacaoLocacao.Codigo;

            locacaoAtualizada = await _service.Canal<ILocacaoModuleService, Task<LocacaoDto>>(service => service.AtualizarLocacao(locacaoAtualizada));
            _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Atualizar(locacaoAtualizada);
        }

        /// <summary>
        /// Reloads the rental so the print panel shows current server data, fills that panel first
        /// and only then selects it.
        /// </summary>
        private async Task Imprimir()
        {
            var locacao = await _service.Canal<ILocacaoModuleService, Task<LocacaoDto>>(service => service.AtualizarDtoAsync(Locacao));
            _seletorDireito.Get<PainelDireitoImprimir>().Preencher(locacao);
            _seletorDireito.Selecionar<PainelDireitoImprimir>();
        }

        /// <summary>
        /// Unlike the other predicates, printing does not require a selected item in the left list;
        /// codes 1 and 2 are accepted.
        /// </summary>
        private bool PodeImprimir()
        {
            if (Locacao != null && HelperObject.IsNot<LocacaoDtoNull>(Locacao))
            {
                if (Locacao.SituacaoLocacao.Codigo.Equals(1) || Locacao.SituacaoLocacao.Codigo.Equals(2))
                {
                    return !_seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().PesquisandoLocacao;
                }
            }
            return false;
        }

        /// <summary>
        /// Same reload, fill, then select sequence as Imprimir, targeting the history panel.
        /// </summary>
        private async Task AbrirHistorico()
        {
            var locacao = await _service.Canal<ILocacaoModuleService, Task<LocacaoDto>>(service => service.AtualizarDtoAsync(Locacao));
            _seletorDireito.Get<PainelDireitoHistorico>().Preencher(locacao);
            _seletorDireito.Selecionar<PainelDireitoHistorico>();
        }

        /// <summary>
        /// No situation code restriction: any loaded, selected rental may show its history when no
        /// search is running.
        /// </summary>
        private bool PodeAbrirHistorico()
        {
            return Locacao != null && HelperObject.IsNot<LocacaoDtoNull>(Locacao) && _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.PossuiItemSelecionado && !_seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().PesquisandoLocacao;
        }

        /// <summary>
        /// Reloads the rental and projects it into PainelFichaLocacao before selecting that panel,
        /// so the form opens with fresh data.
        /// </summary>
        private async Task Editar()
        {
            var locacao = await _service.Canal<ILocacaoModuleService, Task<LocacaoDto>>(service => service.AtualizarDtoAsync(Locacao));
            _seletorDireito.Get<PainelFichaLocacao>().ProjetarLocacao(locacao);
            _seletorDireito.Selecionar<PainelFichaLocacao>();
        }

        private bool PodeEditar()
        {
            return Locacao != null && HelperObject.IsNot<LocacaoDtoNull>(Locacao) && _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.PossuiItemSelecionado && !_seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().PesquisandoLocacao;
        }

        /// <summary>
        /// Cancelling is allowed only from situation code 1; the null-conditional chain yields
        /// false when SituacaoLocacao is null.
        /// </summary>
        private bool PodeCancelar()
        {
            if (Locacao != null && HelperObject.IsNot<LocacaoDtoNull>(Locacao) && _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.PossuiItemSelecionado)
            {
                if (Locacao?.SituacaoLocacao?.Codigo.Equals(1) == true)
                {
                    return !_seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().PesquisandoLocacao;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike Devolver and EfetivarReservado, this works on the in-memory Locacao without
        /// reloading it, and assigns the saved result back to Locacao before refreshing the left
        /// panel.
        /// </summary>
        public async Task Cancelar()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja cancelar a locação?") == MessageBoxResult.Yes)
            {
                var observacao = "";
                // The justification typed by the user is written into observacao through the ref
                // parameter and stored on the new history entry.
                DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", "Informe uma justificativa para cancelar a locação");

                // Code 4 is the target situation; the entry has no Titulo, only the observation.
                var situacaoLocacao = SituacoesLocacoes.ObterPorCodigo(4);
                var listaHistoricoLocacao = new Lista<HistoricoLocacaoDto>();
                listaHistoricoLocacao.Adicionar(Locacao.HistoricoLocacao);
                listaHistoricoLocacao.Adicionar(new HistoricoLocacaoDto
                {
                    DataHora = DateTime.Now,
                    Usuario = $"{DadosSistema.NomeUsuario}",
                    NovaSituacaoLocacao = new SituacaoLocacaoDto
                    {
                        Codigo = situacaoLocacao.Codigo,
                        Descricao = situacaoLocacao.Descricao,
                        Cor = situacaoLocacao.Cor
                    },
                    SituacaoAntiga = Locacao.SituacaoLocacao.Descricao,
                    Observacao = observacao
                });
                Locacao.HistoricoLocacao = listaHistoricoLocacao.Itens;

                Locacao.SituacaoLocacao.Codigo = situacaoLocacao.Codigo;
                // Replacing Locacao raises its change notification, so bindings and command
                // predicates see the saved instance.
                Locacao = await _service.Canal<ILocacaoModuleService, Task<LocacaoDto>>(service => service.AtualizarLocacao(Locacao));
                AtualizarPainelEsquerdo(Locacao);
            }
        }

        /// <summary>
        /// Generates one DAV-OS for this rental and, optionally, for the customer's other matching
        /// rentals. Any exception in the sequence is caught and shown through
        /// HelperException.ShowLastException instead of reaching the command.
        /// </summary>
        public async Task GerarDavOs()
        {
            try
            {
                _gerouDavOsAgrupado = false;

                // Loads the rental by its Id through a synchronous channel call; all later checks
                // and the save use this copy, while Locacao supplies Id and Pessoa.
                var locacaoDto = _service.Canal<ILocacaoModuleService, LocacaoDto>(x => x.ObterLocacaoReferencia(Locacao.Id));

                // Declining the re-generation prompt ends the method; the number is padded to nine
                // digits, e.g. 1234 shows as 000001234.
                if (locacaoDto.DavOsGerado > 0 && DialogoFactory.MostrarDialogoSimNao($@"Essa locação já gerou o DAV-OS: {Locacao.DavOsGerado:000000000}. Prosseguir?") != MessageBoxResult.Yes)
                {
                    return;
                }

                // Without a product or service, CriarItemDto could not read ProdutoServico.Id, so
                // the run stops with a message.
                if (HelperObject.IsNull(locacaoDto.ProdutoServico) || HelperObject.Is<ProdutoServicoEmpresaDtoNull>(locacaoDto.ProdutoServico))
                {
                    DialogoFactory.MostrarDialogoConfirma(@"Serviço não informado!");
                    return;
                }

                var pessoaResponsavelDavOs = ObterPessoa(Locacao.Pessoa.Id);
                var empresa = ObterPessoa(DadosSistema.EmpresaLogada.Id);

                var itensDto = new List<ItemDto>();
                var objetos = new List<ObjetoDto> { locacaoDto.ObjetoLocacao };
                var servico = CriarItemDto(locacaoDto, empresa, pessoaResponsavelDavOs);

                // TotalDescontoJaAplicado is replaced by, not added to, the discount computed for
                // this item.
                if (servico.DescontoDigitado > 0)
                {
                    locacaoDto.TotalDescontoJaAplicado = servico.DescontoDigitado;
                }

                var itemMovimentacaoServico = _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(service => service.CriarItemMovimentacao(servico)).Result;
                // Numero is the position the item takes in itensDto, so items are numbered 1, 2, 3
                // in insertion order.
                itemMovimentacaoServico.Numero = itensDto.Count + 1;
                itensDto.Add(itemMovimentacaoServico);

                // Asks for the customer's rentals over the same start and end dates and with the
                // same situation code, using an empty list when the service returns null.
                var todosDaPessoa = _service.Canal<ILocacaoModuleService, IEnumerable<LocacaoDto>>(x => x.ObterLocacoesPorPessoaData(locacaoDto.DataInicialLocacao, locacaoDto.DataFinalLocacao, pessoaResponsavelDavOs.Id, locacaoDto.SituacaoLocacao.Codigo)).ToListEmptyWhenNull();
                // Takes the current rental out of the candidates; FirstOrDefault yields null when
                // it is absent, and List.Remove(null) then just returns false.
                todosDaPessoa.Remove(todosDaPessoa.FirstOrDefault(x => x.Id.Equals(Locacao.Id)));
                // Only rentals whose object shares both the chart-of-accounts and the cost-centre
                // unique codes of this rental's object can be grouped.
                var locacoesMesmaPessoaPeriodoAgrupada = todosDaPessoa.Where(x => x.ObjetoLocacao.PlanoContaCodigoUnico.Equals(locacaoDto.ObjetoLocacao.PlanoContaCodigoUnico) && x.ObjetoLocacao.CentroCustoCodigoUnico.Equals(locacaoDto.ObjetoLocacao.CentroCustoCodigoUnico)).ToListEmptyWhenNull();

                if (locacoesMesmaPessoaPeriodoAgrupada.Any() && DialogoFactory.MostrarDialogoSimNao($@"Esse cliente possui outra(s) locações para o mesmo período, deseja agrupar e gerar apenas um DAV-OS?") == MessageBoxResult.Yes)
                {
                    _gerouDavOsAgrupado = true;
                    foreach (var locacao in locacoesMesmaPessoaPeriodoAgrupada)
                    {
                        // Each grouped rental gets its own service item, built with the same
                        // company and responsible person as the main one.
                        var servicoOutraLocacao = CriarItemDto(locacao, empresa, pessoaResponsavelDavOs);
                        if (servicoOutraLocacao.DescontoDigitado > 0)
                        {
                            locacao.TotalDescontoJaAplicado = servicoOutraLocacao.DescontoDigitado;
                        }

                        var itemMovimentacaoServicoOutraLocacao = _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(service => service.CriarItemMovimentacao(servicoOutraLocacao)).Result;
                        itemMovimentacaoServicoOutraLocacao.Numero = itensDto.Count + 1;
                        itensDto.Add(itemMovimentacaoServicoOutraLocacao);
                    }

                    // The grouped rentals' objects are appended after the main object, matching
                    // the order of their items.
                    objetos.AddRange(locacoesMesmaPessoaPeriodoAgrupada.Select(x => x.ObjetoLocacao));
                }

                // A single movement is generated from the main rental, the combined item list and
                // all objects.
                var davOs = await _service.Canal<ILocacaoModuleService, Task<MovimentacaoDto>>(x => x.GerarDavOsLocacao(locacaoDto, pessoaResponsavelDavOs, itensDto, objetos));

                locacaoDto.DavOsGerado = davOs.Numero;
                locacaoDto.DavOsReferencia = davOs.Id;
                locacaoDto.HistoricoLocacao = CriarHistorico(locacaoDto, davOs.Numero);
                // Saving goes through the service returned by DadosSistema.GetService(), not the
                // injected _service; the returned copy replaces locacaoDto for the final
                // left-panel refresh.
                locacaoDto = await Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<ILocacaoModuleService, Task<LocacaoDto>>(service => service.AtualizarLocacao(locacaoDto));

                if (_gerouDavOsAgrupado)
                {
                    // Each grouped rental receives the same DAV-OS number and reference plus its
                    // own history entry, and is saved and refreshed on the left panel one after
                    // another.
                    foreach (var dto in locacoesMesmaPessoaPeriodoAgrupada)
                    {
                        dto.HistoricoLocacao = CriarHistorico(dto, davOs.Numero);
                        dto.DavOsGerado = davOs.Numero;
                        dto.DavOsReferencia = davOs.Id;

                        var locacaoAtualizada = await Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<ILocacaoModuleService, Task<LocacaoDto>>(service => service.AtualizarLocacao(dto));
                        AtualizarPainelEsquerdo(locacaoAtualizada);
                    }
                }

                // Navigation targets the new movement by its Id before the main rental is
                // refreshed on the left panel.
                var navegarParaDavOs = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", (movimentacao) => { }, true);
                navegarParaDavOs.AdicionarParametro("Identificador", davOs.Id);

                _navegarMovimentacao.Invoke(navegarParaDavOs);

                AtualizarPainelEsquerdo(locacaoDto);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Builds a one-unit outgoing service item priced at the rental's unit price, with a
        /// discount equal to the prepayment not yet used as discount.
        /// </summary>
        public ItemDto CriarItemDto(LocacaoDto locacaoDto, PessoaDto empresa, PessoaDto pessoaResponsavelDavOs)
        {
            // A prepayment counts only when positive and not above the unit price; e.g. price 100
            // and prepayment 120 gives 0, while prepayment 30 gives 30.
            var totalPrepagamentoLocacao = locacaoDto.TotalPrePagamento > 0 && locacaoDto.TotalPrePagamento <= locacaoDto.PrecoUnitario ? locacaoDto.TotalPrePagamento : 0M;

            var itemServico = new ItemDto
            {
                ProdutoServicoEmpresaReferencia = locacaoDto.ProdutoServico.Id,
                QuantidadeInformada = 1M,
                EmpresaMovimentacao = empresa,
                PessoaMovimentacao = pessoaResponsavelDavOs,
                Quantidade = 1M,
                PrecoUnitarioInformado = locacaoDto.PrecoUnitario,
                TipoMovimentacao = MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Saida,
                DataHora = DateTime.Now,
                CalculadoPeloSistema = true,
                MovimentacaoObjeto = new MovimentacaoObjetoDto
                {
                    Objeto = locacaoDto.ObjetoLocacao
                },
                DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                DescontoDigitado = totalPrepagamentoLocacao - locacaoDto.TotalDescontoJaAplicado < 0 ? 0 : totalPrepagamentoLocacao - locacaoDto.TotalDescontoJaAplicado
            };

            // Returns a fresh ItemDtoNull when the built item is judged to be an ItemDtoNull,
            // otherwise the item itself.
            return !HelperObject.Is<ItemDtoNull>(itemServico) ? itemServico : new ItemDtoNull();
        }

        /// <summary>
        /// Returns the existing history plus one entry titled with the DAV-OS number, e.g. "Gerado
        /// DAV-OS número 57"; the situation is repeated unchanged as the new situation and no old
        /// situation is set.
        /// </summary>
        public IEnumerable<HistoricoLocacaoDto> CriarHistorico(LocacaoDto locacaoDto, long davOsGerado)
        {
            var listaHistoricoLocacao = new Lista<HistoricoLocacaoDto>();
            listaHistoricoLocacao.Adicionar(locacaoDto.HistoricoLocacao);
            listaHistoricoLocacao.Adicionar(new HistoricoLocacaoDto
            {
                DataHora = DateTime.Now,
                Usuario = $"{DadosSistema.NomeUsuario}",
                Titulo = $@"Gerado DAV-OS número {davOsGerado}",
                NovaSituacaoLocacao = new SituacaoLocacaoDto
                {
                    Codigo = locacaoDto.SituacaoLocacao.Codigo,
                    Descricao = locacaoDto.SituacaoLocacao.Descricao,
                    Cor = locacaoDto.SituacaoLocacao.Cor
                }
            });

            return listaHistoricoLocacao.Itens;
        }

        /// <summary>
        /// Besides codes 1 or 2, a selection and no search in progress, this also needs the
        /// ManterDavOs permission on MovimentacaoSaida, checked each time the predicate runs.
        /// </summary>
        private bool PodeGerarDavOs()
        {
            if (Locacao != null && HelperObject.IsNot<LocacaoDtoNull>(Locacao) && _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.PossuiItemSelecionado && DadosSistema.VerificarPermissao<MovimentacaoSaida, ManterDavOs>())
            {
                if (Locacao.SituacaoLocacao.Codigo.Equals(2) || Locacao.SituacaoLocacao.Codigo.Equals(1))
                {
                    return !_seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().PesquisandoLocacao;
                }
            }
            return false;
        }

        /// <summary>
        /// Synchronous lookup used for both the rental's customer and the logged-in company.
        /// </summary>
        private PessoaDto ObterPessoa(string pessoaReferencia)
        {
            return _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(pessoaReferencia));
        }

        /// <summary>
        /// Confirms, warns when the rental's start date is still in the future, then opens the
        /// rental form with the rental loaded by reference; the warning does not stop the flow.
        /// </summary>
        public void Alugar()
        {
            // Read before the dialog, so the date check uses the item selected at that moment.
            var locacaoServico = _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Locacoes.ItemSelecionado;
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja efetivar o aluguel?") != MessageBoxResult.Yes) return;
            if (locacaoServico.Locacao.DataInicialLocacao > DateTime.Now)
            {
                DialogoFactory.MostrarDialogoConfirma("A data inicial da locação é superior a data atual. Verifique!");
            }
            var locacao = _service.Canal<ILocacaoModuleService, LocacaoDto>(x => x.ObterLocacaoReferencia(Locacao.Id));
            _seletorDireito.Get<PainelFichaLocacao>().ProjetarLocacao(locacao);
            _seletorDireito.Selecionar<PainelFichaLocacao>();
        }

        /// <summary>
        /// Lets the left panel replace its entry for this rental with the given instance.
        /// </summary>
        public void AtualizarPainelEsquerdo(LocacaoDto locacao)
        {
            _seletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>().Atualizar(locacao);
        }

        /// <summary>
        /// Called with the map item chosen on the left; a null item leaves the current state
        /// untouched.
        /// </summary>
        public void Preencher(LocacaoMapaViewModel locacao)
        {
            if (HelperObject.IsNull(locacao))
            {
                return;
            }

            Locacao = locacao?.Locacao;
            // The caption is shown only for situation codes 1 and 2 and cleared for every other
            // code.
            TextoLocacao = locacao.Locacao.SituacaoLocacao.Codigo.Equals(2) || locacao.Locacao.SituacaoLocacao.Codigo.Equals(1) ? @"Locação" : string.Empty;
        }

        /// <summary>
        /// IPainel members with no work to do for this panel.
        /// </summary>
        public void FecharMethod()
        {
        }

        public void Load()
        {
        }

        public void UnLoad()
        {
        }

        /// <summary>
        /// Always false, so this panel never offers a back step.
        /// </summary>
        public bool PodeVoltar()
        {
            return false;
        }
    }
}
