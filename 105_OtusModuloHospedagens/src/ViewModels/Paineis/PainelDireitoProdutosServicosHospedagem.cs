/*
 * Lets the user post service items to a lodging record (Hospedagem) from a right-hand panel and
 * then hand the updated lodging back to the left panel. Preencher must run first: it sets the
 * lodging, loads its items and a page of active technicians, and resets the entry fields.
 * Searching stages a product or service through CriarItem, either directly or through a list view
 * that calls CriarItem back on selection. Adding or removing an item changes Itens and sends the
 * lodging with all its items to the lodging service. Gravar pushes the lodging into whichever left
 * panel is shown and goes back on the right selector.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public class PainelDireitoProdutosServicosHospedagem : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Right-hand selector; Voltar is called on it by both FecharMethod and Gravar to leave
        /// this panel.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Action<object> _navegar;
        private readonly IWService _service;
        /// <summary>
        /// Left-hand selector; Gravar checks which panel it currently shows to decide how to
        /// refresh it.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Backing value for QuantidadeEmHora, rebuilt from Quantidade on every read.
        /// </summary>
        private DateTime _quantidadeEmHora;

        /// <summary>
        /// Technicians loaded once per Preencher call; they are added to the picker only when the
        /// staged product is of service type.
        /// </summary>
        private IEnumerable<PessoaDto> _tecnicos;

        /// <summary>
        /// Search and F7 are always enabled, while add and remove depend on CanExecute predicates;
        /// RemoverProdutoServicoCommand only clears the staged entry and does not touch Itens.
        /// </summary>
        public PainelDireitoProdutosServicosHospedagem(Seletor<IPainel> seletorDireito, Action<object> navegar, IWService service, Seletor<IPainel> seletorEsquerdo)
        {
            _seletorDireito = seletorDireito;
            _navegar = navegar;
            _service = service;
            _seletorEsquerdo = seletorEsquerdo;

            PesquisarProdutoServicoCommand = new DelegateCommand(Pesquisar, () => true);
            RemoverProdutoServicoCommand = new DelegateCommand(InicializarPropriedades);
            AdicionarItemCommand = new DelegateCommand(AdicionarItem, PodeAdicionarItem);
            RemoverItemCommand = new DelegateCommand<object>(RemoverItem, PodeRemoverItem);
            MudarFocoQuantidadeCommand = new DelegateCommand(MudarFocoQuantidade);
            F7Command = new DelegateCommand(Gravar, () => true);
            FecharCommand = new DelegateCommand(FecharMethod);
        }

        /// <summary>
        /// Technician picker; it is rebuilt with a "Nenhum" placeholder first, which
        /// ObterTecnicoVendedor maps to an empty person.
        /// </summary>
        public Lista<PessoaDto> TecnicosVendedores { get; set; } = new Lista<PessoaDto>();

        /// <summary>
        /// Looks the search text up as an identifier; a ProdutoServicoEmpresaDtoNull result means
        /// no direct match, so the list view is opened instead, and any exception is shown to the
        /// user rather than propagated.
        /// </summary>
        private void Pesquisar()
        {
            try
            {
                ProdutoServicoEmpresaDto produtoServicoEmpresaDto = _service.Canal<IProdutoServicoModuleService, ProdutoServicoEmpresaDto>(
                    service => service.ObterProdutoServicoEmpresaPorIdentificador(InformacaoPesquisa));

                if (produtoServicoEmpresaDto.IsNot<ProdutoServicoEmpresaDtoNull>())
                {
                    // A found record is staged only if it passes the exact-ServicoDto check;
                    // otherwise nothing is staged.
                    if (ValidarProdutoServicoSelecionado(InformacaoPesquisa).Execute(produtoServicoEmpresaDto))
                    {
                        CriarItem(produtoServicoEmpresaDto);
                    }
                }
                else
                {
                    NavegarProdutoServicoListaView();
                }
            }
            catch(Exception exception)
            {
                HelperException.ShowLastException(exception, "", false, false);
            }
        }

        /// <summary>
        /// Resets the entry area after a search, an add or a failed quantity check; Autorizacao is
        /// not cleared here, only in CriarItem.
        /// </summary>
        private void InicializarPropriedades()
        {
            InformacaoPesquisa = string.Empty;

            // With the null-object product in place, PodeAdicionarItem becomes false until a new
            // product is staged.
            ProdutoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();
            Quantidade = decimal.Zero;
            PodeFocoQuantidade = false;
            EstoqueNegativo = false;

            // Disposed before dropping the reference; setting null also clears
            // PodeInformarQuantidade through the TipoEstoque setter callback.
            TipoEstoque?.Dispose();
            TipoEstoque = null;

            MostrarQuantidadeEmHora = false;

            // After a reset the picker holds only the placeholder until CriarItem refills it.
            IniciarListaTecnicosVendedores();
            TecnicoVendedor = "Técnico";

            Observacao = string.Empty;
        }

        /// <summary>
        /// Requires a staged product and a positive quantity: after a reset Quantidade is 0 so
        /// adding is disabled, and CriarItem sets it to 1, which enables it.
        /// </summary>
        private bool PodeAdicionarItem()
        {
            return ProdutoServicoEmpresa.IsNot<ProdutoServicoEmpresaDtoNull>() && Quantidade > decimal.Zero;
        }

        /// <summary>
        /// Builds the item, lets the movement service compute it, appends it, saves the lodging and
        /// clears the entry; the service call blocks on Result, so any fault surfaces here and is
        /// shown.
        /// </summary>
        private void AdicionarItem()
        {
            try
            {
                ItemDto itemDto = CriarItemDto();

                ItemDto dto =
                    _service.Canal<IMovimentacaoSaidaModuleService, Task<ItemDto>>(x => x.CriarItemMovimentacao(itemDto))
                        .Result;

                // Numbers continue from the current count: with 3 items the new one gets 4.
                dto.Numero = Itens.Count + 1;

                // A new collection is assigned rather than added to, so the Itens property itself
                // raises a change.
                Itens = new ObservableCollection<ItemDto>(
                    new ObservableCollection<ItemDto>(Itens) {dto}.OrderBy(a => a.Numero));

                // The save is not awaited, so the entry reset below runs while the save may still
                // be in progress.
                SalvarHospedagem();
                InicializarPropriedades();
            }
            catch(Exception exception)
            {
                HelperException.ShowLastException(exception, "", false, false);
            }
        }

        /// <summary>
        /// Assembles the request from the staged product and the entry fields; the logged company
        /// is fetched from the service on each call.
        /// </summary>
        private ItemDto CriarItemDto()
        {
            PessoaDto empresa =
                _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));

            var autorizacoes = new List<AutorizacaoDto>();

            // An authorization is sent only when one is held for the staged product.
            if (Autorizacao.IsNotNull()) autorizacoes.Add(Autorizacao);

            IndicadorPresencaComprador indicadorPresencaComprador =
                IndicadoresPresencaComprador.ObterPorCodigo(1);

            // Stock comes from the chosen stock view model when there is one, otherwise from the
            // product's own stock with the typed quantity.
            var itemDto = new ItemDto
            {
                ProdutoServicoEmpresaReferencia = ProdutoServicoEmpresa.Id,
                PrecoUnitarioInformado = ProdutoServicoEmpresa.Preco.PrecoVendaVigente,
                QuantidadeInformada = Quantidade,
                Estoque = TipoEstoque.IsNotNull()
                    ? TipoEstoque.Dto
                    : new EstoqueDto {Id = ProdutoServicoEmpresa.ProdutoEmpresa.Estoque.Id, Quantidade = Quantidade},
                TecnicoResponsavel = ObterTecnicoVendedor(),
                Autorizacoes = autorizacoes,
                ObservacaoDigitada = Observacao,
                CondicaoEspecial = ProdutoServicoEmpresa.CondicaoEspecial,
                LimiteDesconto = ProdutoServicoEmpresa.LimiteDesconto,
                CalculadoPeloSistema = true,

                EmpresaMovimentacao = empresa,
                PessoaMovimentacao = PessoaResponsavel,
                QuantidadeVendidaMovimentacao = Itens.Where(x => x.ProdutoServicoEmpresaReferencia.Equals(ProdutoServicoEmpresa.Id))
                                                    .Sum(x => x.QuantidadeInformada),
                DepartamentoReferencia = DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia,
                TipoMovimentacao = TipoMovimentacao.Saida,
                IndicadorOperacaoMovimentacao = new CodigoDescricaoDto
                {
                    Codigo = IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal().Codigo,
                    Descricao = IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal().Descricao
                },
                IndicadorPresencaCompradorMovimentacao = new CodigoDescricaoDto
                {
                    Codigo = indicadorPresencaComprador.Codigo,
                    Descricao = indicadorPresencaComprador.Descricao
                }
            };

            return itemDto;
        }

        /// <summary>
        /// Stamps each item with the responsible person and the logged company, then sends the
        /// lodging with all items; Hospedagem is replaced by the returned record only when the call
        /// did not fault.
        /// </summary>
        private async void SalvarHospedagem()
        {
            PessoaDto empresa =
                _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
            foreach (ItemDto itemDto in Itens)
            {
                itemDto.PessoaMovimentacao = PessoaResponsavel;
                itemDto.EmpresaMovimentacao = empresa;
            }

            await
                _service.Canal<IHospedagemModuleService, Task<HospedagemDto>>(
                    service => service.SalvarHospedagem(Hospedagem, Itens))
                    .ContinueWith(task => { if (task.IsFaulted == false) Hospedagem = task.Result; });
        }

        /// <summary>
        /// With no selection, or the "Nenhum" placeholder selected, an empty PessoaDtoNull is
        /// returned instead of a technician.
        /// </summary>
        private PessoaDto ObterTecnicoVendedor()
        {
            if (TecnicosVendedores.PossuiItemSelecionado == false) return new PessoaDtoNull();

            return TecnicosVendedores.ItemSelecionado.Id.Equals("Nenhum")
                ? new PessoaDtoNull()
                : TecnicosVendedores.ItemSelecionado;
        }

        /// <summary>
        /// Only ItemDto instances that are not already cancelled can be removed.
        /// </summary>
        private bool PodeRemoverItem(object item)
        {
            return item is ItemDto && ((ItemDto)item).Cancelado == false;
        }

        /// <summary>
        /// The item list is then saved through SalvarHospedagem in either mode; exceptions are
        /// shown, not rethrown.
        /// </summary>
        private void RemoverItem(object item)
        {
            try
            {
                var itemDto = item as ItemDto;

                // In PAF mode the item stays listed but flagged Cancelado, which also disables
                // removing it again.
                if (DadosSistema.IsPaf)
                {
                    itemDto.Cancelado = true;
                }
                else
                {
                    // Otherwise the item is dropped by Numero and the same collection is refilled,
                    // without renumbering: removing 2 from 1, 2, 3 leaves 1 and 3.
                    List<ItemDto> itemDtos = Itens.Where(x => x.Numero != itemDto.Numero).ToListEmptyWhenNull();

                    Itens.Clear();
                    Itens.AddRange(itemDtos.ToListEmptyWhenNull());
                }

                SalvarHospedagem();
            }
            catch(Exception exception)
            {
                HelperException.ShowLastException(exception, "", false, false);
            }
        }

        /// <summary>
        /// The map panel receives the lodging and the list panel is also refreshed by running its
        /// search command with 1; otherwise the list panel receives the lodging directly.
        /// </summary>
        private void Gravar()
        {
            try
            {
                if (_seletorEsquerdo.Painel.Is<PainelEsquerdoMapaQuartos>())
                {
                    _seletorEsquerdo.Get<PainelEsquerdoMapaQuartos>().Atualizar(Hospedagem);
                    _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute(1);
                }
                else
                {
                    _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().AtualizarHospedagem(Hospedagem);
                }
            }
            catch(Exception exception)
            {
                Console.WriteLine(exception);
                // The exception is written to the console and rethrown, yet the finally block
                // still leaves this panel.
                throw;
            }
            finally
            {
                _seletorDireito.Voltar();
            }
        }

        public string InformacaoPesquisa
        {
            get { return GetProperty(() => InformacaoPesquisa); }
            set { SetProperty(() => InformacaoPesquisa, value); }
        }

        /// <summary>
        /// Accepts only records whose Servico is exactly a ServicoDto; the message text is the one
        /// shown otherwise.
        /// </summary>
        public ValidateParameter<ProdutoServicoEmpresaDto> ValidarProdutoServicoSelecionado(string informacaoPesquisa)
        {
            return new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoServico.Servico.IsExactlyObject<ServicoDto>(),
                "Selecione um cadastro do tipo 'Serviço'.");
        }

        private void NavegarProdutoServicoListaView()
        {
            // The list view receives its view name, CriarItem as the selection callback and the
            // same validator, so a record picked there is staged the same way as a direct hit.
            var selecaoValidacaoCommandParameter = new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>(
                "ProdutoServicoListaView", CriarItem, ValidarProdutoServicoSelecionado(InformacaoPesquisa));

            // The search text is forwarded so the list view can start filtered by it.
            selecaoValidacaoCommandParameter.Parametros.Add("InformacaoPesquisa", InformacaoPesquisa);

            _navegar(selecaoValidacaoCommandParameter);
        }

        /// <summary>
        /// Stages a product: clears any previous authorization, and switches to hour entry when the
        /// unit of measure is hours.
        /// </summary>
        private void CriarItem(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
        {
            Autorizacao = null;
            ProdutoServicoEmpresa = produtoServicoEmpresaDto;
            MostrarQuantidadeEmHora = produtoServicoEmpresaDto.ProdutoServico.UnidadeMedida.IsHora;

            // Run on the main thread because it rebuilds the bound picker list.
            ThreadPrincipal.Executar(PreencherListaTecnicosVendedores);

            // With Autorizacao just cleared, this fails only when EstoqueNegativo is true, and
            // then the entry is reset.
            if (ValidarQuantidadeCallbackProdutoServico() == false)
            {
                InicializarPropriedades();
            }
            else
            {
                // On success the search box shows the product text and focus moves to the quantity
                // field.
                InformacaoPesquisa = produtoServicoEmpresaDto.ToText;
                PodeFocoQuantidade = true;
            }
        }

        /// <summary>
        /// Copies the quantity from the chosen stock view model, or 0 when there is none.
        /// </summary>
        protected void SetarQuantidade()
        {
            Quantidade = TipoEstoque?.Quantidade ?? decimal.Zero;
        }

        /// <summary>
        /// Always sets the default quantity of 1 before checking; negative stock passes only with
        /// an authorization.
        /// </summary>
        protected bool ValidarQuantidadeCallbackProdutoServico()
        {
            Quantidade = decimal.One;

            return EstoqueNegativo == false || Autorizacao.IsNotNull();
        }

        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get { return GetProperty(() => TipoEstoque); }
            set
            {
                // Quantity entry is enabled only while a stock view model is set.
                SetProperty(() => TipoEstoque, value, () =>
                {
                    PodeInformarQuantidade = TipoEstoque != null;
                });
            }
        }

        public bool PodeInformarQuantidade
        {
            get { return GetProperty(() => PodeInformarQuantidade); }
            set { SetProperty(() => PodeInformarQuantidade, value); }
        }

        public bool PodeFocoQuantidade
        {
            get { return GetProperty(() => PodeFocoQuantidade); }
            set
            {
                // MudarFoco runs as the change callback of this property.
                SetProperty(() => PodeFocoQuantidade, value, MudarFoco);
            }
        }

        /// <summary>
        /// After 100 ms the target focus flag is toggled rather than set to true, so it gets a new
        /// value on every request: true focuses quantity, false goes to the item description.
        /// </summary>
        private void MudarFoco()
        {
            if (PodeFocoQuantidade)
            {
                MudarFocoQuantidade();
            }
            else
            {
                DormirAsync(100, o =>
                {
                    FocoDescricaoItem = !FocoDescricaoItem;
                });
            }
        }

        public bool FocoDescricaoItem
        {
            get { return GetProperty(() => FocoDescricaoItem); }
            set { SetProperty(() => FocoDescricaoItem, value); }
        }

        private void MudarFocoQuantidade()
        {
            DormirAsync(100, o =>
            {
                FocoQuantidade = !FocoQuantidade;
            });
        }

        public bool FocoQuantidade
        {
            get { return GetProperty(() => FocoQuantidade); }
            set { SetProperty(() => FocoQuantidade, value); }
        }

        /// <summary>
        /// Shows Quantidade, stored in decimal hours, as HHH:MM: 2.75 gives 002:45.
        /// </summary>
        public string QuantidadeEmHorasDisplay
        {
            get
            {
                int horas = ((int) Quantidade);
                int minutos = ((int) Math.Round((Quantidade - ((int) Quantidade))*60));

                return $"{horas.ToStringLeftZero(3)}:{minutos.ToStringLeftZero(2)}";
            }
            set
            {
                // Reads the first 3 characters as hours and the last 2 as minutes: "002:45" gives
                // (2*60+45)/60 = 2.75.
                int horas = HelperString.ToInt(value.CopiarTexto(Sentido.DaEsquerdaParaDireita, 3));
                int minutos = HelperString.ToInt(value.CopiarTexto(Sentido.DaDireitaParaEsquerda, 2));
                decimal quantidadeEmMinutos = (((horas*60) + minutos));
                Quantidade = quantidadeEmMinutos/60;
            }
        }

        /// <summary>
        /// Converts Quantidade to rounded minutes and then to a clock time: 1.5 gives 90 minutes,
        /// "01:30". The setter uses only the time of day, so 01:30 gives 90/60 = 1.5.
        /// </summary>
        public DateTime QuantidadeEmHora
        {
            get
            {
                TimeSpan time = TimeSpan.FromMinutes((double) Math.Round(Quantidade*60));
                _quantidadeEmHora = Convert.ToDateTime(time.ToString("hh':'mm"));
                return GetProperty(() => _quantidadeEmHora);
            }
            set
            {
                Quantidade = (decimal) value.TimeOfDay.TotalMinutes/60;
                SetProperty(() => QuantidadeEmHora, value);
            }
        }

        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        /// <summary>
        /// Plain property without change notification; the add command and CriarItemDto read it
        /// directly.
        /// </summary>
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa { get; protected set; }

        public bool EstoqueNegativo
        {
            get { return GetProperty(() => EstoqueNegativo); }
            set { SetProperty(() => EstoqueNegativo, value); }
        }

        /// <summary>
        /// Cleared on each staged product and attached to the item only when set.
        /// </summary>
        private AutorizacaoDto Autorizacao { get; set; }

        public bool MostrarQuantidadeEmHora
        {
            get { return GetProperty(() => MostrarQuantidadeEmHora); }
            set { SetProperty(() => MostrarQuantidadeEmHora, value); }
        }

        public PessoaDto PessoaResponsavel
        {
            get { return GetProperty(() => PessoaResponsavel); }
            set { SetProperty(() => PessoaResponsavel, value); }
        }

        /// <summary>
        /// Entry point: sets the lodging, responsible person and title, loads the lodging's items
        /// and technicians, then resets the entry area.
        /// </summary>
        public void Preencher(HospedagemDto hospedagemDto, PessoaDto pessoaResponsavel)
        {
            Hospedagem = hospedagemDto;
            PessoaResponsavel = pessoaResponsavel;
            Titulo = $"Lançamento de serviços no quarto {Hospedagem.Quarto}";

            var itemDtos =
                _service.Canal<IHospedagemModuleService, IEnumerable<ItemDto>>(service => service.ObterItensHospedagem(Hospedagem.Id));

            Itens = new ObservableCollection<ItemDto>(itemDtos);

            // Requests only the first page of up to 100 active technicians.
            var objetoPesquisaTecnicos = new PesquisaDto
            {
                Informacao = new PesquisaPessoaDto()
                {
                    TipoPessoaCadastro = TipoPessoaCadastro.Tecnico
                },
                Pagina = 1,
                Tamanho = 100
            };

            // Loaded synchronously and cast to PessoaDto for later use by
            // PreencherListaTecnicosVendedores.
            _tecnicos =
                _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(x => x.PesquisarAtivosAsync(objetoPesquisaTecnicos))
                    .Result.Lista
                    .Cast<PessoaDto>();

            InicializarPropriedades();
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        public ObservableCollection<ItemDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public HospedagemDto Hospedagem
        {
            get { return GetProperty(() => Hospedagem); }
            set { SetProperty(() => Hospedagem, value); }
        }

        public string TecnicoVendedor
        {
            get { return GetProperty(() => TecnicoVendedor); }
            set { SetProperty(() => TecnicoVendedor, value); }
        }

        /// <summary>
        /// Clears the picker and adds the placeholder whose Id "Nenhum" ObterTecnicoVendedor treats
        /// as no technician.
        /// </summary>
        private void IniciarListaTecnicosVendedores()
        {
            TecnicosVendedores.Limpar();

            TecnicosVendedores.Adicionar(new PessoaDto {Nome = "Nenhum", Id = "Nenhum"});
        }

        /// <summary>
        /// Only service-type products get the technician list; any other type keeps just the
        /// placeholder.
        /// </summary>
        private void PreencherListaTecnicosVendedores()
        {
            IniciarListaTecnicosVendedores();

            if (ProdutoServicoEmpresa.ProdutoServico.Tipo != TipoProdutoServico.Servico) return;

            TecnicosVendedores.Adicionar(_tecnicos);
            TecnicosVendedores.PosicionarNoPrimeiro();
        }
        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }
        /// <summary>
        /// Leaves the panel without pushing the lodging to the left panel, unlike Gravar.
        /// </summary>
        public void FecharMethod()
        {
            _seletorDireito.Voltar();
        }

        public void Load()
        {
        }

        /// <summary>
        /// Disposes the stock view model, if any, when the panel unloads; Load does nothing.
        /// </summary>
        public void UnLoad()
        {
            TipoEstoque?.Dispose();
        }

        /// <summary>
        /// Leaving this panel is never blocked.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        /// <summary>
        /// Bound by the view; the first two and FecharCommand are settable, the rest are fixed in
        /// the constructor.
        /// </summary>
        public ICommand PesquisarProdutoServicoCommand { get; set; }
        public ICommand RemoverProdutoServicoCommand { get; set; }
        public ICommand AdicionarItemCommand { get; }
        public ICommand RemoverItemCommand { get; }
        public ICommand MudarFocoQuantidadeCommand { get; }
        public ICommand F7Command { get; }
        public ICommand FecharCommand { get; set; }
    }
}
