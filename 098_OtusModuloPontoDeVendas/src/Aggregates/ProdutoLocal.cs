/*
 * Represents one product being sold at the point of sale. It loads state, federal and tax-reform
 * data, fiscal benefit codes and price adjustments from a company product record, then runs the
 * sale. Vender(decimal) screens the request and passes a stock to the protected Vender(Estoque).
 * That stock comes from PreencherEstoque, which returns it directly or opens the stock panel so
 * the operator can pick lots, serials or grades. After a pick, ConfirmarEstoque builds the stock
 * and sells it, unless CriarEstoqueControlado cleared the flag. The panel switcher Seletor,
 * _estoqueVendido and _venderAoConfirmarEstoque are the state these steps share.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.IsPI;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FiscalAgg.Operacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServicosAgg.TributacoesAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutosServicosAgg.TributacoesAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MongoDB.Bson.Serialization.Attributes;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels;
using Otus.Modulo.PontoDeVendas.ViewModels.GestaoComandas;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PercentualEstadual = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Percentual;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class ProdutoLocal : ProdutoServicoLocal
    {
        #region Fields

        /// <summary>
        /// Read by the stock checks and the negative-stock message in Vender(Estoque); only the
        /// constructors that take a Seletor assign it.
        /// </summary>
        private readonly ProdutoEmpresa _produtoEmpresa;
        /// <summary>
        /// Passed to TemEstoque in Vender(Estoque); PreencherEstoque and CriarEstoqueControlado
        /// read the global PermitirEstoqueNegativo setting instead.
        /// </summary>
        private readonly bool _permitirEstoqueNegativo;

        /// <summary>
        /// Components left out of a composition; GetComponentesRemovidos turns null into an empty
        /// list before it reaches the assembly query.
        /// </summary>
        private readonly IEnumerable<ComponenteBase> _componentesRemovidos;

        /// <summary>
        /// Stock built from the operator's pick in ConfirmarEstoque; ObterEstoqueControladoVendido
        /// returns it.
        /// </summary>
        private Estoque _estoqueVendido;
        private readonly IEnumerable<ObservacaoViewModel> _observacoes;
        /// <summary>
        /// Copied onto every document item built by CriarItemDocumentoFiscalProduto.
        /// </summary>
        private readonly decimal _quantidadeImprimirAmbienteProducao;

        /// <summary>
        /// When true, Vender(Estoque) accepts a quantity of zero or less instead of throwing
        /// "Quantidade inválida!".
        /// </summary>
        private readonly bool _itemBase;
        /// <summary>
        /// Starts true so that confirming a stock pick sells at once; CriarEstoqueControlado sets
        /// it false so confirmation only stores the stock.
        /// </summary>
        private bool _venderAoConfirmarEstoque = true;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Rebuilds a line from a saved item: the fiscal operation and IPI come from the DTO, while
        /// the state tax and benefit codes are read again from the product.
        /// </summary>
        public ProdutoLocal(ItemDto itemDto, ProdutoEmpresa produtoEmpresa)
            : base(itemDto, produtoEmpresa)
        {
            SetarTributacaoEstadual(produtoEmpresa);
            OperacaoFiscal = OperacaoFiscalProjection.Morfar(itemDto.OperacaoFiscal);
            Ipi = IPIProjection.MorfarCalculadoSistema(itemDto.Ipi);
            Imagem = produtoEmpresa.Produto.Imagem;
            SetarBeneficioFiscal(produtoEmpresa);
        }

        /// <summary>
        /// Same as the DTO constructor, but also keeps the panel switcher and the company product
        /// so this line can sell and check stock.
        /// </summary>
        public ProdutoLocal(Seletor<IPainel> seletor, ItemDto itemDto, ProdutoEmpresa produtoEmpresa)
            : base(itemDto, produtoEmpresa)
        {
            _produtoEmpresa = produtoEmpresa;
            Seletor = seletor;

            SetarTributacaoEstadual(produtoEmpresa);
            OperacaoFiscal = OperacaoFiscalProjection.Morfar(itemDto.OperacaoFiscal);
            Ipi = IPIProjection.MorfarCalculadoSistema(itemDto.Ipi);
            Imagem = produtoEmpresa.Produto.Imagem;
            SetarBeneficioFiscal(produtoEmpresa);
        }

        /// <summary>
        /// Builds a new line from a product the operator chose; price adjustments run last because
        /// they work on the price the base constructor set.
        /// </summary>
        public ProdutoLocal(Seletor<IPainel> seletor, ProdutoEmpresa produtoEmpresa, string informacao, bool permitirEstoqueNegativo, Impressora impressora, IEnumerable<ComponenteBase> componentesRemovidos, IEnumerable<ObservacaoViewModel> observacoes, decimal valorDescontarBeneficio, string descricaoMenuRapido, decimal valorItemMaiorValor, bool venderComValorZerado, decimal quantidadeImprimirAmbienteProducao, bool itemBase)
            : base(seletor, informacao, produtoEmpresa, impressora)
        {
            _produtoEmpresa = produtoEmpresa;
            _permitirEstoqueNegativo = permitirEstoqueNegativo;
            _componentesRemovidos = componentesRemovidos;
            _observacoes = observacoes;
            _quantidadeImprimirAmbienteProducao = quantidadeImprimirAmbienteProducao;
            _itemBase = itemBase;

            Cest = produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria;
            Barras = produtoEmpresa.Produto.CodigoBarras;
            Pesavel = produtoEmpresa.Produto.Pesavel;
            SetarTributacaoEstadual(produtoEmpresa);
            Ipi = produtoEmpresa.TributacaoFederal.TributacaoIpi.IpiSaida;
            // Percentual is filled by SetarTributacaoEstadual just above, so that call must stay
            // before this line; the cast assumes the state percentage is a PercentualEstadual.
            OperacaoFiscal = Percentual.To<PercentualEstadual>().OperacaoFiscal;
            Quantidade = produtoEmpresa.Estoque.Quantidade;
            QuantidadeSaldo = produtoEmpresa.Estoque.QuantidadeSaldo;
            // Only derived petroleum products get an ANP code; every other product keeps 0.
            produtoEmpresa.Produto.ToDo<DerivadoPetroleo>(p => { CodigoAnp = p.TipoProdutoAnp.Codigo; });
            Imagem = produtoEmpresa.Produto.Imagem;
            SetarBeneficioFiscal(produtoEmpresa);

            AplicarDescontoBeneficio(valorDescontarBeneficio, venderComValorZerado);
            SetarDescricaoMenuRapido(descricaoMenuRapido);


            // A positive highest-item value replaces the price, including any benefit discount
            // applied above; zero or less keeps the current price.
            if (valorItemMaiorValor > 0)
                SetarPrecoUnitario(valorItemMaiorValor);
        }

        #endregion Constructors

        /// <summary>
        /// Example: price 10 and discount 3 give 7; price 5 and discount 8 give -3, which becomes 0
        /// when zero-value sales are allowed and 0.01 otherwise.
        /// </summary>
        private void AplicarDescontoBeneficio(decimal valorDescontarBeneficio, bool venderComValorZerado)
        {
            if (valorDescontarBeneficio <= 0)
                return;

            var valorComDescontoBeneficioFiscal = Preco - valorDescontarBeneficio;
            SetarPrecoUnitario(valorComDescontoBeneficioFiscal <= 0 ? venderComValorZerado ? 0 : 0.01M : valorComDescontoBeneficioFiscal);
        }

        private void SetarTributacaoEstadual(ProdutoEmpresa produtoEmpresa)
        {
            // Uses the percentage for customers who are not taxpayers; the tax-reform one may be
            // null when the product has no IBS/CBS tax data.
            Percentual = produtoEmpresa.TributacaoEstadual.ObterPercentualNaoContribuinte();
            PercentualReformaTributaria = produtoEmpresa.TributacaoIbsCbs?.ObterPercentualNaoContribuinte();
            // An ECF tax setting, when present, wins over the situation taken from the percentage.
            Tributacao = produtoEmpresa.TributacaoEstadual.TributacaoEcf?.Tributacao ?? Percentual.SituacaoTributaria.Tipo;
            // Takes the ECF rate first, then the ICMS rate if the percentage carries one, and 0
            // when neither exists.
            PercentualAliquota = produtoEmpresa.TributacaoEstadual.TributacaoEcf?.Percentual
                                 ?? Percentual.To<IPercentualIcms>()?.PercentualIcms
                                 ?? 0M;
        }

        /// <summary>
        /// Benefit codes and the presumed credit are filled only when the non-taxpayer percentage
        /// says to send them; otherwise they are empty strings and 0.
        /// </summary>
        private void SetarBeneficioFiscal(ProdutoEmpresa produtoEmpresa)
        {
            var percentualNaoContribuinte = produtoEmpresa.TributacaoEstadual.ObterPercentualNaoContribuinte();

            // The percentage's own UF code wins when it is not empty; otherwise the product's code
            // is used, with null turned into an empty string.
            CodigoBeneficioFiscalUf = percentualNaoContribuinte.EnviarCodigoBeneficioFiscal
                ? string.IsNullOrEmpty(percentualNaoContribuinte.CodigoBeneficioFiscalUf)
                    ? produtoEmpresa.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull()
                    : percentualNaoContribuinte.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull()
                : string.Empty;

            CodigoBeneficioFiscalCreditoPresumido = percentualNaoContribuinte.EnviarCodigoBeneficioFiscal
                ? produtoEmpresa.CodigoBeneficioFiscalCreditoPresumido
                : string.Empty;

            PercentualCreditoPresumido = percentualNaoContribuinte.EnviarCodigoBeneficioFiscal
                ? produtoEmpresa.PercentualCreditoPresumido
                : 0M;
        }

        #region Properties

        [BsonIgnore]
        public byte[] Imagem { get; protected set; }

        public IPercentual Percentual { get; protected set; }
        public IPercentualReformaTributaria PercentualReformaTributaria { get; protected set; }
        public IIPI Ipi { get; protected set; }

        public int CodigoAnp { get; protected set; }

        /// <summary>
        /// An empty barcode counts as valid; any other value must pass the barcode check.
        /// </summary>
        public bool CodigoBarrasValido
        {
            get { return string.IsNullOrEmpty(Barras) || CodigoBarras.Validar(Barras); }
        }

        /// <summary>
        /// These four tax situations require a CEST code; every other situation is valid without
        /// one.
        /// </summary>
        public bool CestValido
        {
            get
            {
                switch (Tributacao)
                {
                    case Tributacao.SubstituidaTributariamente:
                    case Tributacao.SujeitaSubstituicaoTributaria:
                    case Tributacao.Isenta:
                    case Tributacao.NaoIncidente:
                        return !string.IsNullOrEmpty(Cest);
                    default:
                        return true;
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// async void, so callers cannot await it or see its errors. It runs one guard chain, and
        /// the first failing branch shows a message and stops the sale.
        /// </summary>
        public override async void Vender(decimal quantidade, bool capturouPeso = false)
        {
            // The prescription warning for controlled medicines only informs; the sale still
            // continues through the checks below.
            if (ProdutoEmpresa.Produto is Medicamento)
                if (((Medicamento)ProdutoEmpresa.Produto).ClasseTerapeutica.Is<Antimicrobiano>() || ((Medicamento)ProdutoEmpresa.Produto).ClasseTerapeutica.Is<SujeitoAControleEspecial>())
                    DialogoFactory.MostrarDialogoConfirma("Atenção! Acesse o módulo SNGPC para adicionar a receita.", false, HorizontalAlignment.Center);

            // Example: 1.5 % 1 is 0.5, so a normal stock that forbids fractional sales refuses 1.5
            // units.
            if (ProdutoEmpresa.Estoque.IsNormal && !ProdutoEmpresa.Estoque.PermiteVendaFracionada && quantidade % 1 != 0)
                DialogoFactory.MostrarDialogoConfirma("Produto configurado para não ser vendido fracionado.", false, HorizontalAlignment.Center);
            else if (ProdutoEmpresa.Produto is Combustivel)
                DialogoFactory.MostrarDialogoConfirma("Produtos do tipo 'Combustível' só podem ser vendidos a partir da importação de abastecimentos.", false, HorizontalAlignment.Center);
            else if (ProdutoEmpresa.Produto.Pesavel && !((ProdutoServico)ProdutoEmpresa.Produto).UnidadeMedida.IsUnidade && !capturouPeso)
            {
                // Errors from the scale reading are discarded, so a failed reading leaves nothing
                // sold and shows nothing.
                try
                {
                    await Seletor.Get<PainelDocumentoFiscal>().ExecutarLerPeso(ProdutoEmpresa,
                        peso => { Vender(PreencherEstoque(peso, true)); });
                }
                catch (Exception)
                {
                    // ignored
                }
            }
            else if (!ProdutoEmpresa.Produto.Pesavel & capturouPeso)
                DialogoFactory.MostrarDialogoConfirma("Esse produto não é pesável!", false, HorizontalAlignment.Center);
            else
                Vender(PreencherEstoque(quantidade, capturouPeso));
        }

        /// <summary>
        /// Null when the base product is not a ProdutoEmpresa; most members here use it without a
        /// null check.
        /// </summary>
        public ProdutoEmpresa ProdutoEmpresa { get { return ProdutoServicoEmpresa as ProdutoEmpresa; } }
        public Estoque Estoque { get { return ProdutoEmpresa.Estoque; } }

        public Estoque ObterEstoqueVenda(decimal quantidade)
        {
            return ProdutoEmpresa.Estoque.Criar(quantidade);
        }

        /// <summary>
        /// Has three outcomes. It returns the stocks the search matched, or a normal stock,
        /// possibly sized for composition assembly. Otherwise it opens the stock panel and returns
        /// null.
        /// </summary>
        public Estoque PreencherEstoque(decimal quantidade, bool capturouPeso = false)
        {
            // Looks for stock entries matching the search text, for example a typed lot or serial
            // number.
            var estoquesSelecionados = ProdutoEmpresa.Estoque.Pesquisar(InformacaoPesquisa, quantidade).ToList();

            if (estoquesSelecionados.Any())
            {
                return ProdutoEmpresa.Estoque.Criar(estoquesSelecionados);
            }

            if (ProdutoEmpresa.Estoque.IsNormal)
            {
                var estoqueCriar = ProdutoEmpresa.Estoque.Criar(quantidade);

                // When automatic assembly is enabled, it works out how much of the composition to
                // assemble. It uses the quantities already on the document and the components left
                // out.
                if (ProdutoEmpresa.Produto is Composicao && DadosSistema.ConfiguracaoDto.Saida.MontarComposicaoAutomaticamente.Valor)
                {
                    try
                    {
                        var novaQuantidade = Seletor.Get<PainelDocumentoFiscal>().ProdutoServicoEmpresaRepositoryRead
                            .ObterComposicaoMontagem(ProdutoEmpresa.Id.ToString(),GetComponentesRemovidos())
                            .ValidarQuantidadeVendida(ObterEstoqueVendidos(Seletor).Sum(x => x.Quantidade),
                                quantidade, DadosSistema.ConfiguracaoDto.Saida.PermitirEstoqueNegativo.Valor);

                        estoqueCriar.SetarQuantidadeParaMontarComposicao(novaQuantidade);
                    }
                    catch (Exception ex)
                    {
                        // The error is shown and null returned; Vender(Estoque) stops at once on
                        // null, so nothing is sold.
                        HelperException.ShowLastException(ex, "", false, false);
                        return null;
                    }
                }

                return estoqueCriar;
            }

            // Lists the controlled stock entries still available after removing what the document
            // and pending items already use.
            var estoqueDisponiveVenda = HelperObject.To<EstoqueBase>(ProdutoEmpresa.Estoque).ObterDisponiveisVenda(ObterEstoqueVendidos(Seletor), DadosSistema.ConfiguracaoDto.Saida.PermitirEstoqueNegativo.Valor);

            if (!estoqueDisponiveVenda.Any())
            {
                if (HelperObject.Is<EstoqueSerial>(ProdutoEmpresa.Estoque))
                    DialogoFactory.MostrarDialogoConfirma("Nenhum serial disponível para venda", false, HorizontalAlignment.Center);

                if (HelperObject.Is<EstoqueLote>(ProdutoEmpresa.Estoque))
                    DialogoFactory.MostrarDialogoConfirma("Nenhum lote disponível para venda", false, HorizontalAlignment.Center);

                if (HelperObject.Is<EstoqueGrade>(ProdutoEmpresa.Estoque))
                    DialogoFactory.MostrarDialogoConfirma("Nenhuma grade disponível para venda", false, HorizontalAlignment.Center);

                return null;
            }

            // Only a weighed quantity is prefilled in the stock list; a typed quantity starts at 0
            // so the operator enters it per entry.
            var quantidadeTeclada = capturouPeso ? quantidade : 0;

            if (DadosSistema.ConfiguracaoDto.Saida.MostrarSomenteLotesValidos.Valor &&
                HelperObject.Is<EstoqueLote>(ProdutoEmpresa.Estoque))
            {
                // When only valid lots should show, lots that expired before today are dropped;
                // lots that expire today stay.
                estoqueDisponiveVenda = estoqueDisponiveVenda.OfType<ItemEstoqueLote>().Where(x => x.DataValidade.Date >= DateTime.Now.Date);
            }

            var itensInteracao = ItemInteracaoBase<ItemInteracaoListaEstoque, Lista<ItemBase>>
                .Criar()
                .ComDescricao("Lista de estoque")
                .ComValor(ItemListaBase.Criar(estoqueDisponiveVenda))
                .Build();

            itensInteracao.SetarQuantidadeInformada(quantidadeTeclada);
            itensInteracao.Valor.PosicionarNoPrimeiro();

            Seletor.Get<PainelEstoque>().Campos.Add(itensInteracao);

            Seletor.Get<PainelEstoque>().SetarProdutoServicoLocal(this);

            // Switches from the fiscal document panel to the stock panel where the operator
            // chooses entries.
            Seletor.Selecionar<PainelEstoque, PainelDocumentoFiscal>();

            // Null ends the current Vender call; the sale continues when ConfirmarEstoque runs.
            return null;
        }

        /// <summary>
        /// Like PreencherEstoque without the normal-stock, composition and weighed-quantity steps.
        /// It clears the sell flag, so confirmation only stores the pick for
        /// ObterEstoqueControladoVendido.
        /// </summary>
        public Estoque CriarEstoqueControlado(decimal quantidade)
        {
            _venderAoConfirmarEstoque = false;

            var estoquesSelecionados = ProdutoEmpresa.Estoque.Pesquisar(InformacaoPesquisa, quantidade).ToList();

            if (estoquesSelecionados.Any())
            {
                return ProdutoEmpresa.Estoque.Criar(estoquesSelecionados);
            }

            var estoqueProduto = HelperObject.To<EstoqueBase>(ProdutoEmpresa.Estoque);
            var estoqueDisponiveVenda = estoqueProduto.ObterDisponiveisVenda(ObterEstoqueVendidos(Seletor), DadosSistema.ConfiguracaoDto.Saida.PermitirEstoqueNegativo.Valor);

            if (!estoqueDisponiveVenda.Any())
            {
                if (HelperObject.Is<EstoqueSerial>(estoqueProduto))
                    DialogoFactory.MostrarDialogoConfirma("Nenhum serial disponível para venda", false, HorizontalAlignment.Center);

                if (HelperObject.Is<EstoqueLote>(estoqueProduto))
                    DialogoFactory.MostrarDialogoConfirma("Nenhum lote disponível para venda", false, HorizontalAlignment.Center);

                if (HelperObject.Is<EstoqueGrade>(estoqueProduto))
                    DialogoFactory.MostrarDialogoConfirma("Nenhuma grade disponível para venda", false, HorizontalAlignment.Center);

                return null;
            }

            var itensInteracao = ItemInteracaoBase<ItemInteracaoListaEstoque, Lista<ItemBase>>
                .Criar()
                .ComDescricao("Lista de estoque")
                .ComValor(ItemListaBase.Criar(estoqueDisponiveVenda))
                .Build();

            itensInteracao.Valor.PosicionarNoPrimeiro();

            Seletor.Get<PainelEstoque>().Campos.Add(itensInteracao);

            Seletor.Get<PainelEstoque>().SetarProdutoServicoLocal(this);

            Seletor.Selecionar<PainelEstoque, PainelDocumentoFiscal>();

            return null;
        }

        /// <summary>
        /// Gathers the stock of active document items and active pending items that share this
        /// product's stock Id; Union drops entries that compare equal.
        /// </summary>
        public IEnumerable<Estoque> ObterEstoqueVendidos(Seletor<IPainel> seletor)
        {
            var estoque = seletor.Get<PainelDocumentoFiscal>()
                .Lista.Itens.OfType<ItemDocumentoFiscalProduto>()
                .Where(x => x.Ativo && x.Estoque.Id.Equals(ProdutoEmpresa.Estoque.Id))
                .Select(x => x.Estoque).ToList();

            var estoquePendente = seletor.Get<PainelDocumentoFiscal>()
                .ObterItensPendentes().OfType<ItemDocumentoFiscalProduto>()
                .Where(x => x.Ativo && x.Estoque.Id.Equals(ProdutoEmpresa.Estoque.Id))
                .Select(x => x.Estoque).ToList();

            return estoque.Union(estoquePendente);
        }

        /// <summary>
        /// Final sale step. It checks stock and quantity rules, then adds a new item to the fiscal
        /// document panel; any exception is shown instead of being thrown.
        /// </summary>
        protected void Vender(Estoque estoque)
        {
            if (estoque.IsNull()) return;
            try
            {
                var estoqueVendido = ObterEstoqueVendidos(Seletor);

                // The stock check runs only when the fiscal operation moves stock.
                if (OperacaoFiscal.MovimentaEstoque)
                    _produtoEmpresa.TemEstoque(estoque, estoqueVendido, _permitirEstoqueNegativo, DadosSistema.ConfiguracaoDto.Saida.MontarComposicaoAutomaticamente.Valor,
                                               false);

                // With the alert setting on, it only warns at the minimum quantity and does not
                // stop the sale.
                if (_produtoEmpresa.Estoque.VerificarQuantidadeMinima(estoque, estoqueVendido,
                    DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor))
                    DialogoFactory.MostrarDialogoConfirma("Quantidade mínima em estoque atingida.", false, HorizontalAlignment.Center);

                // The line's quantity becomes the chosen stock's quantity, replacing the product
                // stock quantity the constructor set.
                Quantidade = estoque.Quantidade;

                // Example: a quantity of 0 on a line that is not a base item throws, and the catch
                // below shows the message.
                if (Quantidade <= 0 && !_itemBase)
                    throw new Exception("Quantidade inválida!");

                if (ProdutoEmpresa.Estoque.IsNormal && !ProdutoEmpresa.Estoque.PermiteVendaFracionada && Quantidade % 1 != 0)
                    throw new Exception("Produto configurado para não ser vendido fracionado.");

                // The question is only asked for users allowed these functions, with the alert on
                // and the quantity above the limit; answering No cancels the sale.
                if (
                    DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)) &&
                    DadosSistema.ConfiguracaoDto.Saida.AlertarUsuarioAcimaQuantidadeEstipulada.Valor &&
                    Quantidade > DadosSistema.ConfiguracaoDto.Saida.QuantidadeEstipuladaAlertar.Valor &&
                    DialogoFactory.MostrarDialogoSimNao("Quantidade elevada. Continuar?", false,
                                                        defaultResult: MessageBoxResult.None,
                                                        horizontalAlignment: HorizontalAlignment.Center) ==
                    MessageBoxResult.No)
                    return;

                Seletor.Get<PainelDocumentoFiscal>().Vender(CriarItemDocumentoFiscalProduto(estoque));
            }
            catch (Exception ex)
            {
                // Exceptions whose text has this phrase get a message with the product description
                // and price, laid out on the left; all others go to the generic handler.
                if (ex.Message.Contains("Produto atingiu estoque negativo!"))
                {
                    DialogoFactory.MostrarDialogoConfirma(string.Format("Produto: {0}\n", _produtoEmpresa.ProdutoServico.Descricao) +
                                                          string.Format("Preço: {0}\n", _produtoEmpresa.Preco.PrecoVendaVigente.FormatarCampoValor(2, 0, isMonetario:false)) +
                                                          "Atingiu estoque negativo!", true, HorizontalAlignment.Left);
                }
                else
                    HelperException.ShowLastException(ex, "", false, true);
            }
        }

        /// <summary>
        /// Reads the entries with a positive quantity from the stock panel's list and builds a
        /// stock from them.
        /// </summary>
        public virtual void ConfirmarEstoque()
        {
            var estoqueProduto = Seletor.Get<PainelEstoque>().Campos.FirstOrDefault(x => x is ItemInteracaoListaEstoque)
                .To<ItemInteracaoListaEstoque>().Valor.Itens.Where(c => c.Quantidade > 0)
                .Select(z => z.Obter()).ToList();

            // If the operator refuses expired lots, the panels are reset and nothing is stored or
            // sold.
            if (estoqueProduto.OfType<ItemEstoqueLote>().Any() && !ValidarLotes(estoqueProduto.OfType<ItemEstoqueLote>()))
            {
                Seletor.VoltarTudo();
                return;
            }

            _estoqueVendido = ProdutoServicoEmpresa.To<ProdutoEmpresa>().Estoque.Criar(estoqueProduto);

            // Panels go back before selling, so the fiscal document panel is active when the item
            // is added.
            Seletor.VoltarTudo();

            if (_venderAoConfirmarEstoque)
                Vender(_estoqueVendido);
        }

        private bool ValidarLotes(IEnumerable<ItemEstoqueLote> estoqueLote)
        {
            // A lot counts as expired when its validity is before today and it still has a
            // quantity to sell.
            var lotes = estoqueLote.Where(l => l.To<ItemEstoqueLote>().DataValidade < DateTime.Today && l.To<ItemEstoqueLote>().Quantidade > 0).Select(l => l.To<ItemEstoqueLote>().Numero);

            if (!lotes.Any()) return true;

            var confirma = DialogoFactory.MostrarDialogoSimNao(string.Format("Os seguintes lotes estão vencidos: {0}.\nDeseja continuar?", string.Join("; ", lotes)),
                    false,
                    defaultResult: MessageBoxResult.None,
                    horizontalAlignment: HorizontalAlignment.Center);

            // Only an explicit Yes continues; closing the dialog counts as a refusal.
            return confirma == MessageBoxResult.Yes;
        }

        public Estoque ObterEstoqueControladoVendido()
        {
            return _estoqueVendido;
        }

        protected ItemDocumentoFiscal CriarItemDocumentoFiscalProduto(Estoque estoque)
        {
            // Builds the base document item, attaches the chosen stock, then copies the grouped
            // notes, quick-menu text and production print quantity onto it.
            var itemDocumentoFiscal = CriarItemDocumentoFiscal().To<ItemDocumentoFiscalProduto>().ComEstoque(estoque);

            itemDocumentoFiscal.SalvarObservacoes(ResumoObservacoesAgrupadas);
            itemDocumentoFiscal.ComDescricaoMenuRapido(DescricaoMenuRapido);
            itemDocumentoFiscal.ComQuantidadeImprimirAmbienteProducao(_quantidadeImprimirAmbienteProducao);

            return itemDocumentoFiscal;
        }

        /// <summary>
        /// Replaces the panel switcher before filling stock, so the stock panel and document
        /// lookups use the caller's panels.
        /// </summary>
        public Estoque ProcessarComposicaoRestaurante(decimal quantidade, Seletor<IPainel> seletor)
        {
            Seletor = seletor;

            return PreencherEstoque(quantidade);
        }

        public IEnumerable<ComponenteBase> GetComponentesRemovidos()
        {
            return _componentesRemovidos.ToListEmptyWhenNull();
        }

        /// <summary>
        /// Groups notes by their group description, one line per group. Example: "Alho" and "Ervas"
        /// in group "Molho" give "Molho: Alho, Ervas". Null or empty notes give an empty sequence.
        /// </summary>
        public IEnumerable<string> ResumoObservacoesAgrupadas
        {
            get
            {
                if (_observacoes.IsNotNull() && _observacoes.Any())
                {
                    return _observacoes
                        .GroupBy(o => o.DescricaoGrupo)
                        .Select(g => string.Format("{0}: {1}", g.Key, string.Join(", ", g.Select(o => o.Descricao))));
                }

                return Enumerable.Empty<string>();
            }
        }

        #endregion Methods
    }
}
