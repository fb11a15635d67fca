/*
 * Drives a tabbed delivery-order form that starts with a call-identification tab and adds items
 * and totals tabs once that tab hands over a new movement. On that hand-over the seller list is
 * loaded, the items and totals view models and their tabs are created, and the user may be asked
 * for a seller. Price-table and seller changes raised by the identification tab are pushed onto
 * every item, and totals are recomputed from non-cancelled items whenever the selected tab
 * changes. The shared MovimentacaoDto field is refreshed by asking each tab to write its data into
 * it. ReiniciarFormulario tears the tabs down and rebuilds the first one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.IdentificacaoChamada;
using MelriRa.Infrastructure.Crosscutting.Style;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Deliveries.ViewModels.Atendimentos
{
    public class PedidosFormulario : Formulario
    {
        private readonly IInteracaoBarraTarrefaService _interacaoBarraTarrefaService;
        private readonly IWService _service;
        private readonly NavigationBase _navigation;
        private readonly INotificacao _notificacao;
        private readonly IIdentificadorDeChamadaService _identificadorDeChamadaService;
        /// <summary>
        /// _itemViewModel and _totalizacaoViewModel stay null until CriarViewModels runs, and
        /// RemoverAbas sets them back to null; handlers that loop over _itemViewModel expect it to
        /// exist by then.
        /// </summary>
        private IdentificacaoChamadaViewModel _identificacaoChamadaViewModel;
        private ItensViewModel _itemViewModel;
        private TotalizacaoViewModel _totalizacaoViewModel;

        /// <summary>
        /// Raised with the current Valido value each time any of the three tab view models reports
        /// a property change.
        /// </summary>
        public event EventHandler<bool> ValidouEvent;
        /// <summary>
        /// Begins as the null-object movement, is replaced by the movement the identification tab
        /// hands over, and is reset by ReiniciarFormulario.
        /// </summary>
        public MovimentacaoDto MovimentacaoDto = new MovimentacaoDtoNull();

        /// <summary>
        /// Static, so once loaded the seller list is shared by every instance of this form;
        /// CarregarVendedores skips the service call while it is non-empty.
        /// </summary>
        private static IEnumerable<PessoaDto> _vendedores = new List<PessoaDto>();
        private readonly IAutenticacaoService _autenticacaoService;
        private readonly IBalancaService _balancaService;

        public PedidosFormulario(IWService service,
            NavigationBase navigation,
            INotificacao notificacao,
            IIdentificadorDeChamadaService identificadorDeChamadaService,
            IInteracaoBarraTarrefaService interacaoBarraTarrefaService,
            IAutenticacaoService autenticacaoService,
            IBalancaService balancaService)
        {
            // These three are assigned outside the try, so they are set even when building the
            // main tab or connecting the caller-ID service throws.
            _interacaoBarraTarrefaService = interacaoBarraTarrefaService;
            _autenticacaoService = autenticacaoService;
            _balancaService = balancaService;

            // Any failure below is shown in a dialog instead of propagating, so the form is still
            // constructed, possibly without its main tab or a live caller-ID connection.
            try
            {
                _service = service;
                _navigation = navigation;
                _notificacao = notificacao;
                _identificadorDeChamadaService = identificadorDeChamadaService;
                CriarAbaPrincipal();

                AlterouAbaSelecionadaEvent += OnAlterouAbaSelecionadaEvent;

                // Connection comes before monitoring starts; Dispose disconnects and then stops
                // monitoring.
                _identificadorDeChamadaService.Conectar();
                _identificadorDeChamadaService.IniciarMonitoramento();
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma($"{e.Message}{Environment.NewLine}{e.InnerException?.Message}");
            }
        }

        private void CriarAbaPrincipal()
        {
            // Each call builds a new identification view model on an empty movement, so after a
            // restart the old instance no longer drives the form.
            _identificacaoChamadaViewModel = new IdentificacaoChamadaViewModel(_service, new MovimentacaoDto(), _navigation, _notificacao, _identificadorDeChamadaService, _interacaoBarraTarrefaService);
            _identificacaoChamadaViewModel.IniciouNovaMovimentacao += IdentificacaoChamadaViewModelOnIniciouNovaMovimentacao;
            _identificacaoChamadaViewModel.AlterouTabelaPrecoCalcularItensEvent += PrincipalViewModelOnAlterouTabelaPrecoCalcularItensEvent;
            _identificacaoChamadaViewModel.AlterouVendedorEvent += PrincipalViewModelOnAlterouVendedorEvent;

            AdicionarProjetarAbas(new IdentificacaoChamadaAbaViewModel(_identificacaoChamadaViewModel));
        }

        /// <summary>
        /// The order matters: sellers must be loaded before CriarViewModels because ItensViewModel
        /// receives _vendedores, and SolicitarVendedor runs last because, when parametros.Value
        /// (replicating) is true, it writes the seller onto items that only exist after
        /// CriarViewModels.
        /// </summary>
        private void IdentificacaoChamadaViewModelOnIniciouNovaMovimentacao(object sender, KeyValuePair<MovimentacaoDto, bool> parametros)
        {
            MovimentacaoDto = parametros.Key;
            CarregarVendedores();
            _identificacaoChamadaViewModel.UpdateModel(parametros.Key);
            CriarViewModels();
            SolicitarVendedor(parametros.Value);
        }

        /// <summary>
        /// Fetches only page 1 with up to 100 active people of type Garcom, so any beyond the first
        /// 100 do not appear.
        /// </summary>
        private void CarregarVendedores()
        {
            if (_vendedores.Any()) return;
            var objetoPesquisaVendedores = new PesquisaDto
            {
                Informacao = new PesquisaPessoaDto
                {
                    TipoPessoaCadastro = TipoPessoaCadastro.Garcom
                },
                Tamanho = 100,
                Pagina = 1
            };
            // Waits on the task with .Result, so the caller's thread blocks until the service
            // answers.
            _vendedores = _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(x => x.PesquisarAtivosAsync(objetoPesquisaVendedores))
                .Result.Lista.Cast<PessoaDto>();
        }

        private void SolicitarVendedor(bool replicando)
        {
            // Reads as !setting || (seller already set && !replicating): with the prompt enabled
            // and a seller already chosen, it asks again only when replicating.
            if (!ConfiguracaoDto.Saida.SolicitarVendedorAoLancarMovimentacaoSaida.Valor || _identificacaoChamadaViewModel.Vendedor.IsExactlyObject() && !replicando)
                return;
            var vendedores = new List<PessoaDto>();
            // The optional "Nenhum" entry sets only a name; whichever entry is picked, a cancelled
            // dialog or an entry with a default or empty Id returns at the check below without
            // changing anything.
            if (DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirIndicarGarcomNenhum>())
            {
                vendedores.Add(new PessoaDto
                {
                    Nome = "Nenhum"
                });
            }
            vendedores.AddRange(_vendedores);
            var vendedor = DialogoFactory.MostrarDialogoComboBox("Informe o vendedor", "Vendedor", vendedores, "Nome");
            if (vendedor == null || vendedor.Id.IsObjectIdDefaultOrEmpty())
                return;
            try
            {
                // SetarVendedor runs only through the PIN-validation callback; exceptions raised
                // here are shown to the user and swallowed.
                CallbackSetVendedorEx.ValidarPin(vendedor,
                    () =>
                    {
                        SetarVendedor(vendedor, replicando);
                    });
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
        }

        public void SetarVendedor(PessoaDto vendedor, bool replicando)
        {
            // An existing, different seller is kept unless the permission check returns an
            // authorization; a first seller or the same seller always passes.
            if (MovimentacaoDto.VendedorResponsavel.IsExactlyObject() &&
                MovimentacaoDto.VendedorResponsavel.Id != vendedor.Id &&
                DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null) return;

            MovimentacaoDto.VendedorResponsavel = vendedor;
            _identificacaoChamadaViewModel.Vendedor = vendedor;
            // Only when replicating is every item's seller overwritten; otherwise items are left
            // to PrincipalViewModelOnAlterouVendedorEvent, which fills only empty ones.
            if (!replicando) return;
            foreach (var item in _itemViewModel.ItensMovimentacao.Itens)
            {
                item.Vendedor = vendedor;
            }
        }

        /// <summary>
        /// Re-prices every item for the new table. Below-cost permission is requested only until it
        /// is granted once in this call: with costs of 10 and new prices of 8 and 7, a grant on the
        /// first item prices both, while a refusal leaves the first at its old price and asks again
        /// for the second.
        /// </summary>
        private void PrincipalViewModelOnAlterouTabelaPrecoCalcularItensEvent(object sender, TabelaPrecoDto tabelaPrecoDto)
        {
            var autorizouVenderAbaixoPrecoCusto = false;

            foreach (var itemDto in _itemViewModel.ItensMovimentacao.Itens)
            {
                itemDto.Dto.TabelaPreco = tabelaPrecoDto;
                // The lookup is synchronous, so the callback has finished before RecalcularItem;
                // if the product is not found or fails validation, the item keeps its old price
                // but is still recalculated.
                PesquisarProdutoServico(itemDto.Dto.ProdutoServico.Id, produtoServicoEmpresa =>
                {
                    // A real table uses the entry whose reference matches the table Id; the
                    // null-object table falls back to the current sale price.
                    var preco = !tabelaPrecoDto.Is<TabelaPrecoDtoNull>()
                        ? produtoServicoEmpresa.Preco.ItensTabelaPreco.FirstOrDefault(x => x.TabelaPrecoReferencia == tabelaPrecoDto.Id).Preco
                        : produtoServicoEmpresa.Preco.PrecoVendaVigente;

                    if (preco < produtoServicoEmpresa.Preco.Custo.Valor)
                    {
                        if (autorizouVenderAbaixoPrecoCusto)
                        {
                            AlterarPercentualComissaoTabelaPreco(tabelaPrecoDto, itemDto.Dto, produtoServicoEmpresa);
                            itemDto.Dto.PrecoUnitarioInformado = preco;
                        }
                        else if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderAbaixoPrecoCusto>() != null)
                        {
                            AlterarPercentualComissaoTabelaPreco(tabelaPrecoDto, itemDto.Dto, produtoServicoEmpresa);
                            itemDto.Dto.PrecoUnitarioInformado = preco;
                            autorizouVenderAbaixoPrecoCusto = true;
                        }
                    }
                    else
                    {
                        AlterarPercentualComissaoTabelaPreco(tabelaPrecoDto, itemDto.Dto, produtoServicoEmpresa);
                        itemDto.Dto.PrecoUnitarioInformado = preco;
                    }
                });
                _itemViewModel.RecalcularItem(itemDto.Dto);
            }
            // Totals are recomputed once, after every item has been recalculated.
            TotalizarMovimentacao();
        }

        /// <summary>
        /// Runs before PrecoUnitarioInformado is set, so for per-item tables it compares the item's
        /// old price with the table entry: old 12 and table 10 differ, so the table commission is
        /// applied; if the old price is already 10, the commission is left as is.
        /// </summary>
        private static void AlterarPercentualComissaoTabelaPreco(TabelaPrecoDto tabelaPrecoDto, ItemDto itemDto,
            ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            // Only a real table with a commission above zero changes anything; for table types
            // other than per-item, the commission is always copied.
            if (tabelaPrecoDto.IsNot<TabelaPrecoDtoNull>() && tabelaPrecoDto.PercentualComissao > 0)
            {
                if (tabelaPrecoDto.TipoItensTabelaPreco == TipoItensTabelaPreco.PorItem)
                {
                    if(itemDto.PrecoUnitarioInformado != produtoServicoEmpresa.Preco.ItensTabelaPreco.FirstOrDefault(x => x.TabelaPrecoReferencia == tabelaPrecoDto.Id).Preco)
                        itemDto.PercentualComissao = tabelaPrecoDto.PercentualComissao;
                }
                else
                {
                    itemDto.PercentualComissao = tabelaPrecoDto.PercentualComissao;
                }
            }

        }

        private void PrincipalViewModelOnAlterouVendedorEvent(object sender, PessoaDto pessoaDto)
        {
            // Fills the seller only on items whose seller is the null object; items with an
            // explicit seller keep it.
            foreach (var item in _itemViewModel.ItensMovimentacao.Itens.Where(item => item.Vendedor.Is<PessoaDtoNull>()))
            {
                item.Vendedor = pessoaDto;
            }
        }

        public void PesquisarProdutoServico(string informacaoPesquisa, Action<ProdutoServicoEmpresaDto> callback)
        {
            try
            {
                // Exceptions from the lookup or the validation are shown to the user and
                // swallowed, so in that case the callback is never called.
                var produtoServicoEmpresa = _service.Canal<IProdutoServicoModuleService, ProdutoServicoEmpresaDto>(service => service.ObterProdutoServicoEmpresaPorIdentificador(informacaoPesquisa));

                if (produtoServicoEmpresa.IsNot<ProdutoServicoEmpresaDtoNull>() &&
                    ValidarProdutoServicoSelecionado(informacaoPesquisa).Execute(produtoServicoEmpresa))
                {
                    callback(produtoServicoEmpresa);
                }
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
        }

        public ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(string informacaoPesquisa)
        {
            // A product passes only when it is an exact ProdutoDto, is marked sellable, and is not
            // of type Servico; otherwise the message text is used.
            return new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoServico.Produto.IsExactlyObject<ProdutoDto>() && x.Vendavel && x.ProdutoServico.Tipo != TipoProdutoServico.Servico, "Selecione um cadastro do tipo 'Produto' vendável!");
        }

        /// <summary>
        /// Handed to ItensViewModel as a delegate, so the permission is checked each time that view
        /// model calls it, not when this form is built.
        /// </summary>
        protected AutorizacaoDto PermitirVenderEstoqueSaldoNegativo()
        {
            return _autenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderEstoqueSaldoNegativo>();
        }

        public void CriarViewModels()
        {
            // The DTO is refreshed from the tabs before the guard, so this step runs even when the
            // view models already exist.
            AtualizarDto();

            // The view models are created once per form cycle; RemoverAbas nulls them, so they are
            // rebuilt after ReiniciarFormulario.
            if (!_itemViewModel.IsNull() || !_totalizacaoViewModel.IsNull()) return;

            _itemViewModel = new ItensViewModel(MovimentacaoDto, _service, _navigation, PermitirVenderEstoqueSaldoNegativo, CapturarPeso, _vendedores);
            _totalizacaoViewModel = new TotalizacaoViewModel(MovimentacaoDto, _service, _autenticacaoService);
            AssinarEventosDasAbas();

            AdicionarAbas();
        }

        private void AssinarEventosDasAbas()
        {
            _identificacaoChamadaViewModel.PropertyChanged += ItemViewModelOnPropertyChanged;
            _itemViewModel.PropertyChanged += ItemViewModelOnPropertyChanged;
            _totalizacaoViewModel.PropertyChanged += ItemViewModelOnPropertyChanged;
        }

        private void ItemViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any property change on any tab re-reports validity to ValidouEvent subscribers.
            OnValidouEvent(Valido);
        }

        public void AdicionarAbas()
        {
            AdicionarProjetarAbas(new ItensAbaViewModel(_itemViewModel));
            AdicionarProjetarAbas(new TotalizacaoAbaViewModel(_totalizacaoViewModel));
        }

        public void RemoverAbas()
        {
            // Events are detached while _itemViewModel and _totalizacaoViewModel are still set,
            // because DesassinarEventosDasAbas dereferences them.
            DesassinarEventosDasAbas();
            RemoverAba(Abas.FirstOrDefault(x => x is ItensAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(x => x is TotalizacaoAbaViewModel));
            RemoverAba(Abas.FirstOrDefault(x => x is IdentificacaoChamadaAbaViewModel));
            _itemViewModel = null;
            _totalizacaoViewModel = null;
        }

        private void DesassinarEventosDasAbas()
        {
            // The identification tab's own events are removed too, so the old instance stops
            // driving this form after a restart.
            _identificacaoChamadaViewModel.IniciouNovaMovimentacao -= IdentificacaoChamadaViewModelOnIniciouNovaMovimentacao;
            _identificacaoChamadaViewModel.AlterouTabelaPrecoCalcularItensEvent -= PrincipalViewModelOnAlterouTabelaPrecoCalcularItensEvent;
            _identificacaoChamadaViewModel.AlterouVendedorEvent -= PrincipalViewModelOnAlterouVendedorEvent;

            _identificacaoChamadaViewModel.PropertyChanged -= ItemViewModelOnPropertyChanged;
            _itemViewModel.PropertyChanged -= ItemViewModelOnPropertyChanged;
            _totalizacaoViewModel.PropertyChanged -= ItemViewModelOnPropertyChanged;
        }

        private void OnAlterouAbaSelecionadaEvent(object sender, IAbaViewModelBase abaViewModelBase)
        {
            TotalizarMovimentacao();
        }

        public void TotalizarMovimentacao()
        {

            // The DTO is refreshed from the tabs even when there is no totals view model yet.
            AtualizarDto();

            if (_totalizacaoViewModel == null) return;
            // Sums TotalLiquido over non-cancelled items and stores it on both the DTO and the
            // view model; items of 30 and 20 plus a cancelled 15 give 50.
            _totalizacaoViewModel.Total = MovimentacaoDto.Total = MovimentacaoDto.Itens.Where(x => x.Cancelado == false).Sum(x => x.TotalLiquido);
            _totalizacaoViewModel?.AtualizarTotal();
        }

        public void AtualizarDto()
        {
            ToDto(ref MovimentacaoDto);
            // Marks the movement and then each of its items as system-calculated, after the tabs
            // have written their data.
            MovimentacaoDto.CalculadoPeloSistema = true;
            foreach (var movimentacaoItemDto in MovimentacaoDto.Itens)
            {
                movimentacaoItemDto.CalculadoPeloSistema = MovimentacaoDto.CalculadoPeloSistema;
            }
        }

        private void ToDto(ref MovimentacaoDto movimentacaoDto)
        {
            // Every tab writes into the same DTO by ref in tab order, so a later tab can overwrite
            // fields set by an earlier one or replace the instance.
            foreach (IAbaViewModelBase aba in Abas)
            {
                aba.ViewModel.AtualizarDto(ref movimentacaoDto);
            }
        }

        public void ReiniciarFormulario()
        {
            // The waiting number is captured before RemoverAbas and CriarAbaPrincipal replace the
            // identification view model.
            var numeroEmEspera = _identificacaoChamadaViewModel.NumeroEmEspera;

            RemoverAbas();
            MovimentacaoDto = new MovimentacaoDtoNull();
            CriarAbaPrincipal();

            // Valido is announced because the tab set has changed.
            RaisePropertyChanged(() => Valido);
            if (!string.IsNullOrEmpty(numeroEmEspera))
            {
                // When a caller was waiting, the new identification tab starts serving that number
                // right away.
                _identificacaoChamadaViewModel.IniciarAtendimento(numeroEmEspera);
            }

        }

        public override void Dispose()
        {
            // After the base cleanup, the tab-change handler is detached and the caller-ID service
            // is disconnected and then stops monitoring.
            base.Dispose();
            AlterouAbaSelecionadaEvent -= OnAlterouAbaSelecionadaEvent;
            _identificadorDeChamadaService.Desconectar();
            _identificadorDeChamadaService.PararMonitoramento();
        }

        protected virtual void OnValidouEvent(bool e)
        {
            // Called from ItemViewModelOnPropertyChanged with the form's current validity.
            ValidouEvent?.Invoke(this, e);
        }

        protected async Task<decimal> CapturarPeso()
        {
            // Given to ItensViewModel as a delegate; it awaits a scale reading and returns only
            // its weight.
            var resultado = await _balancaService.LerPeso();
            return resultado.Peso;
        }
    }
}
