/*
 * Models one line of a point-of-sale fiscal document as a bindable view model built around a
 * ProdutoServicoLocal, from which it reads its code, description, tax data and discount limits. A
 * subtype's constructor creates the item, and callers then chain the Com... methods, each of which
 * sets a value and returns the same instance. Money flows from TotalBruto (quantity times unit
 * price, truncated) to Total (minus Desconto, plus Acrescimo) to TotalLiquido, and the tax and
 * limit figures are recomputed from these on every read while Ativo is true. Discounts reach the
 * item through AplicarDesconto with its authorization checks, through ComDesconto, or through
 * VerificarCondicaoEspecial, which spreads special-condition discounts over items with the same
 * Codigo and reports each one to the IEmissorService.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using DevExpress.Mvvm;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Mvvm; 
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;

#endregion

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    /// <summary>
    /// Lists the concrete item subtypes so the MongoDB serializer can map a stored discriminator
    /// back to the right class when a document holding these items is read.
    /// </summary>
    [BsonKnownTypes(typeof(ItemDocumentoFiscalProduto), typeof(ItemDocumentoFiscalServico),
        typeof(ItemDocumentoFiscalCombustivel), typeof(ItemDocumentoFiscalFarmaciaPopular),
        typeof(ItemDocumentoFiscalPbm)
    )]
    public class ItemDocumentoFiscal : BindableBase, IItemDocumentoFiscal, IItemNcmNbs
    {
        /// <summary>
        /// Callback that AplicarDesconto invokes to obtain an override authorization when a
        /// discount goes past the limit; it is set only through
        /// ComPermitirVenderAcimaDoLimiteDeDesconto, so that call must come before any over-limit
        /// discount.
        /// </summary>
        private Func<AutorizacaoDto> _permitirVenderAcimaDoLimiteDeDesconto;

        public ProdutoServicoLocal ProdutoServicoLocal { get; protected set; }
        /// <summary>
        /// Starts as an empty sequence and is extended by PreencherAutorizacoes each time
        /// Autorizacao receives a real authorization.
        /// </summary>
        public virtual IEnumerable<AutorizacaoDto> Autorizacoes { get; set; } = Enumerable.Empty<AutorizacaoDtoNull>();

        public Visibility ExibirVendedor { get; protected set; } = Visibility.Collapsed;

        public Visibility ExibirInformacaoEstoqueVendido { get; protected set; } = Visibility.Collapsed;

        public IList<string> Observacoes { get; protected set; } = new List<string>();

        public IEnumerable<string> ItensMesaContaReferencia { get; protected set; } = new List<string>();

        /// <summary>
        /// Protected, so items are created only through subtypes. The unit price starts at the
        /// product's price and can be replaced later with ComPrecoUnitario or
        /// ComPrecoItemMesaConta.
        /// </summary>
        protected ItemDocumentoFiscal(ProdutoServicoLocal produtoServicoLocal)
        {
            ProdutoServicoLocal = produtoServicoLocal;
            Ativo = true;
            DataHora = DateTime.Now;
            PrecoUnitario = ProdutoServicoLocal.Preco;
            // Total has no backing field, so a change to Desconto or Acrescimo must be forwarded
            // as a Total change for bound views to refresh; the subscription lives as long as the
            // item.
            WhenPropertyChanged
                .Where(p => p == nameof(Desconto) || p == nameof(Acrescimo))
                .DistinctUntilChanged()
                .Do(p =>
                {
                    RaisePropertyChanged(() => Total);
                })
                .Subscribe();
        }

        public DateTime DataHora { get; protected set; }
        public int NumeroItem { get; protected set; }

        /// <summary>
        /// A null result from the conversion to ProdutoLocal counts as valid, so only a product can
        /// fail this check.
        /// </summary>
        public bool PropriedadesValidas =>
            HelperObject.To<ProdutoLocal>(ProdutoServicoLocal)?.CodigoBarrasValido ?? true;

        public bool CestValido => HelperObject.To<ProdutoLocal>(ProdutoServicoLocal)?.CestValido ?? true;

        /// <summary>
        /// Prefers the barcode and falls back to the internal code; VerificarCondicaoEspecial uses
        /// this value to find other items of the same product.
        /// </summary>
        public string Codigo =>
            !string.IsNullOrWhiteSpace(ProdutoServicoLocal.Barras)
                ? ProdutoServicoLocal.Barras
                : ProdutoServicoLocal.CodigoInterno;

        public string CodigoCartaoCombustivel => ProdutoServicoLocal.CodigoCartaoCombustivel;

        public string Descricao => ProdutoServicoLocal.Descricao;

        /// <summary>
        /// When the flag is off and a CEST exists, the result is joined with '#', for example a
        /// CEST of 1700100 gives "1700100#&lt;NCM code&gt;#&lt;description&gt;"; otherwise only the
        /// description is returned.
        /// </summary>
        public string DescricaoCestNcm => !DadosSistema.DeveGerarBlocoXRequisitoLVIII
                                          && !string.IsNullOrWhiteSpace(ProdutoServicoLocal.Cest)
            ? $"{ProdutoServicoLocal.Cest}#{ProdutoServicoLocal.Ncm.Codigo}#{ProdutoServicoLocal.Descricao}"
            : ProdutoServicoLocal.Descricao;

        public string DescricaoMenuRapido { get; protected set; }

        public string UnidadeMedida => ProdutoServicoLocal.Unidade;

        public decimal Quantidade { get; protected set; }
        public decimal QuantidadeImprimirAmbienteProducao { get; protected set; }

        public decimal PrecoUnitario
        {
            get { return GetProperty(() => PrecoUnitario); }
            set { SetProperty(() => PrecoUnitario, value); }
        }

        public decimal Desconto
        {
            get { return GetProperty(() => Desconto); }
            protected set { SetProperty(() => Desconto, value); }
        }

        public decimal Acrescimo
        {
            get { return GetProperty(() => Acrescimo); }
            protected set { SetProperty(() => Acrescimo, value); }
        }

        public decimal RepassePortalDrogaria
        {
            get { return GetProperty(() => RepassePortalDrogaria); }
            set { SetProperty(() => RepassePortalDrogaria, value); }
        }

        public IndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal
        {
            // A new ConsumidorFinal instance is built on every read.
            get { return new ConsumidorFinal(); }
        }

        /// <summary>
        /// Example: TotalBruto 30.00, Desconto 2.50 and Acrescimo 1.00 give 28.50.
        /// </summary>
        public decimal Total => TotalBruto - Desconto + Acrescimo;
        public IPercentual Percentual => HelperObject.To<ProdutoLocal>(ProdutoServicoLocal)?.Percentual;

        public IPercentualReformaTributaria PercentualReformaTributaria =>
            HelperObject.To<ProdutoLocal>(ProdutoServicoLocal)?.PercentualReformaTributaria;
        /// <summary>
        /// Truncated, not rounded: 3 × 1.999 = 5.997 becomes 5.99.
        /// </summary>
        public decimal TotalBruto => HelperDecimal.TruncarDuasCasasDecimais(Quantidade * PrecoUnitario);

        /// <summary>
        /// An inactive (cancelled) item contributes zero; otherwise the ICMS value worked out by
        /// CalcularValorIcmsDesonerado is taken off Total.
        /// </summary>
        public decimal TotalLiquido => Ativo ? Total - ValorIcmsDesonerado : 0;

        public VendedorLocal Vendedor { get; protected set; }

        public decimal LimiteDesconto => ProdutoServicoLocal.LimiteDesconto;

        public decimal PercentualAliquota => ProdutoServicoLocal.PercentualAliquota;

        public Tributacao Tributacao => ProdutoServicoLocal.Tributacao;

        public TabelaPrecoLocal TabelaPrecoLocal { get; protected set; }

        public decimal TotalTributos
        {
            get
            {
                // The item is handed to the NCM/NBS data before ValorFederal is read, because that
                // value is computed for whichever item was set last.
                ProdutoServicoLocal.Ncm.NcmNbs.SetarItem(this);
                if (!Ativo) return 0;
                return ProdutoServicoLocal.Ncm.NcmNbs.ValorFederal;
            }
        }

        public decimal TotalTributosMunicipais
        {
            get
            {
                if (!Ativo || ProdutoServicoLocal.Ncm.AliquotaMunicipal <= 0) return 0;
                // Example: Total 50.00 at a municipal rate of 4.5 gives 2.25; a rate of zero or
                // less short-circuits to 0.
                return (Total * ProdutoServicoLocal.Ncm.AliquotaMunicipal / 100).ArredondarParaDuasCasasDecimais();
            }
        }

        public decimal TotalTributosEstaduais
        {
            get
            {
                if (!Ativo || ProdutoServicoLocal.Ncm.AliquotaEstadual <= 0) return 0;
                // Same formula as the municipal figure, using the state rate; for Total 80.00 at
                // 12 the result is 9.60.
                return (Total * ProdutoServicoLocal.Ncm.AliquotaEstadual / 100).ArredondarParaDuasCasasDecimais();
            }
        }

        public decimal TotalAproximadoImpostos
        {
            get
            {
                if (!Ativo) return decimal.Zero;
                // As in TotalTributos, the item must be set on NcmNbs before
                // ValorAproximadoImpostos is read.
                ProdutoServicoLocal.Ncm.NcmNbs.SetarItem(this);

                if (!Ativo) return decimal.Zero;
                return ProdutoServicoLocal.Ncm.NcmNbs.ValorAproximadoImpostos;
            }
        }

        public string FonteNcm => ProdutoServicoLocal.Ncm.Fonte;

        public bool TemCondicaoEspecial => ProdutoServicoLocal.CondicaoEspecial != null;

        public ICondicaoEspecial CondicaoEspecial => ProdutoServicoLocal.CondicaoEspecial;

        public string CondicaoEspecialToText => ProdutoServicoLocal.CondicaoEspecial?.ToString() ?? string.Empty;

        public bool CondicaoEspecialVisivel => ProdutoServicoLocal.CondicaoEspecial?.IsVigente ?? false;

        /// <summary>
        /// Unlike the properties around it, this one tolerates a null ProdutoServicoLocal and
        /// reports false.
        /// </summary>
        public bool PromocaoVisivel => ProdutoServicoLocal?.IsPrecoVendaPromocional ?? false;

        public Impressora Impressora => ProdutoServicoLocal.Impressora;

        public Impressora ImpressoraProduto => ProdutoServicoLocal.ImpressoraProduto;

        /// <summary>
        /// Remaining discount headroom in money. A LimiteDesconto of zero allows everything but one
        /// cent of TotalBruto; otherwise it is a percentage. Example: TotalBruto 200.00, limit 10
        /// and an existing Desconto of 5.00 give 20.00 − 5.00 = 15.00.
        /// </summary>
        public decimal ValorLimiteDesconto
        {
            get
            {
                if (!Ativo) return decimal.Zero;
                return (LimiteDesconto == decimal.Zero
                    ? TotalBruto - 0.01M
                    : TotalBruto * LimiteDesconto / 100) - Desconto;
            }
        }

        public int IndiceAliquotaEcf { get; protected set; }

        public decimal PesoBruto => ProdutoServicoLocal.PesoBruto;

        public decimal PesoLiquido => ProdutoServicoLocal.PesoLiquido;

        public string ItemMesaContaReferencia { get; protected set; }

        public string IdPromocaoScanntech { get; protected set; }

        public bool AplicouPromocaoScanntech { get; protected set; }

        public string ObservacaoToString
        {
            get { return GetProperty(() => ObservacaoToString); }
            set { SetProperty(() => ObservacaoToString, value); }
        }

        public ObjectId DepartamentoReferencia { get; protected set; }
        public string DescritivoConcatenado { get; protected set; }

        /// <summary>
        /// Toggles one note: if any stored note contains the text, Remove is called with that text;
        /// if none does, the text is appended. The display string is then rebuilt with ", " as
        /// separator, or set to null when no notes remain.
        /// </summary>
        public void SalvarObservacao(string observacao)
        {
            if (Observacoes.Any(x => x.Contains(observacao)))
                Observacoes.Remove(observacao);
            else
                Observacoes.Add(observacao);
            ObservacaoToString = !Observacoes.Any() ? null : string.Join(", ", Observacoes);
        }

        /// <summary>
        /// Appends every note without checking for duplicates and rebuilds the display string with
        /// line breaks; an empty input leaves the notes and the text untouched.
        /// </summary>
        public void SalvarObservacoes(IEnumerable<string> observacoes)
        {
            if (!observacoes.Any()) return;
            foreach (var observacao in observacoes) Observacoes.Add(observacao);
            ObservacaoToString = !Observacoes.Any() ? null : string.Join("\n", Observacoes);
        }

        /// <summary>
        /// Applies a money discount to the item. The guard runs first, then the range check, and
        /// then the limit logic, which may ask the operator and an authorizer before the value is
        /// stored. Returns the same item so callers can chain calls.
        /// </summary>
        public ItemDocumentoFiscal AplicarDesconto(decimal valor,
            AutorizacaoDto autorizacao, IEmissorService emissorService)
        {
            ValidarDescontoAcrescimo(emissorService);

            // A zero value offers to clear the existing discount; the range check below then still
            // throws for zero, so a zero call never returns normally.
            if (valor == decimal.Zero &&
                DialogoFactory.MostrarDialogoSimNao("Remover o desconto aplicado?")
                .Equals(System.Windows.MessageBoxResult.Yes))
            {
                Desconto = decimal.Zero;
            }

            // The discount must be positive and strictly below the current Total, which already
            // includes any earlier discount or surcharge.
            if (Total <= valor || valor <= 0m) throw new Exception("Desconto inválido");
            Autorizacao = autorizacao;

            var limiteDescontoVendedor = LimiteDesconto;
            // The user limit from DadosSistema is turned into TotalBruto × percentage / 100 and
            // replaces the item limit only when it is larger; the winner is then used as a
            // percentage below. Example: TotalBruto 100, item limit 10, user limit 5 gives 5,
            // which is not above 10, so 10 stays and maxDesconto is 10.00 minus the current
            // Desconto.
            var limiteDescontoGerencia = TotalBruto * DadosSistema.LimiteDescontoUsuario / 100;
            if (limiteDescontoGerencia > limiteDescontoVendedor) limiteDescontoVendedor = limiteDescontoGerencia;
            var maxDesconto = Ativo
                ? (limiteDescontoVendedor == decimal.Zero
                      ? TotalBruto - 0.01M
                      : TotalBruto * limiteDescontoVendedor / 100) -
                  Desconto
                : 0;

            // Over the limit with no limit configured at all (both zero), the value falls through
            // and is applied as it is.
            if (valor > maxDesconto)
                if (limiteDescontoVendedor > decimal.Zero || DadosSistema.LimiteDescontoUsuario > decimal.Zero)
                {
                    var dialogo = DialogoFactory.MostrarDialogoSimNao("Limite de desconto atingido. Continuar?");
                    if (dialogo.Equals(MessageBoxResult.Yes))
                    {
                        // On a Yes answer an authorizer is requested; a non-null result is
                        // accepted either when it carries a real Direito (not DireitoDtoNull) or
                        // when its own percentage of TotalBruto covers the value. Example:
                        // TotalBruto 100, authorizer limit 15 gives 15.00, which covers a discount
                        // of 12.00.
                        autorizacao = _permitirVenderAcimaDoLimiteDeDesconto.Invoke();
                        if (HelperObject.IsNotNull(autorizacao))
                        {
                            var descontoPorAutorizacao = TotalBruto * autorizacao.LimiteDesconto / 100;
                            if (autorizacao.Direito.GetType() != typeof(DireitoDtoNull) ||
                                descontoPorAutorizacao >= valor)
                            {
                                Desconto = valor;
                                // The authorization is recorded only when it has a real Direito;
                                // one accepted only by its percentage leaves Autorizacao as set
                                // above.
                                if (autorizacao.Direito.GetType() != typeof(DireitoDtoNull)) Autorizacao = autorizacao;
                                return this;
                            }

                            DialogoFactory.MostrarDialogoConfirma(
                                $"Excedido o limite de desconto do usuário informado : {autorizacao.LimiteDesconto}%",
                                false, HorizontalAlignment.Center);
                        }
                    }
                    // Any refusal, a missing authorizer or too small a limit ends with the
                    // discount set to zero rather than throwing.
                    valor = default(decimal);
                }

            Desconto = valor;
            return this;
        }

        public AutorizacaoDto Autorizacao
        {
            get
            {
                return GetProperty(() => Autorizacao);
            }
            set
            {
                // After a change, PreencherAutorizacoes appends the new value to Autorizacoes, so
                // each distinct authorization given to this item is kept in the history.
                SetProperty(() => Autorizacao, value, PreencherAutorizacoes);
            }
        }

        private void PreencherAutorizacoes()
        {
            var autorizacoes = Autorizacoes.ToListEmptyWhenNull();
            // Null values and the AutorizacaoDtoNull placeholder are not recorded; the list built
            // from Autorizacoes gets the new entry and is assigned back to the property.
            if (HelperObject.IsNull(Autorizacao) || HelperObject.Is<AutorizacaoDtoNull>(Autorizacao)) return;
            autorizacoes.Add(Autorizacao);
            Autorizacoes = autorizacoes;
        }

        /// <summary>
        /// Unlike AplicarDesconto there is no limit or dialog: after the guard, any surcharge
        /// greater than zero and below Total is accepted and replaces the current Acrescimo.
        /// </summary>
        public ItemDocumentoFiscal AplicarAcrescimo(decimal valor, AutorizacaoDto autorizacaoDto,
            IEmissorService emissorService)
        {
            ValidarDescontoAcrescimo(emissorService);
            if (valor >= Total || valor <= 0M) throw new Exception("Acréscimo inválido");
            Autorizacao = autorizacaoDto;
            Acrescimo = valor;
            return this;
        }

        private void ValidarDescontoAcrescimo(IEmissorService emissorService)
        {
            if (!Ativo) throw new Exception("Item não permite esta operação");
            // With an ECF emitter an item can carry only one adjustment, so a second discount or
            // surcharge is refused once either value is above zero.
            if (HelperObject.Is<IEcfService>(emissorService))
                if (Desconto > decimal.Zero || Acrescimo > decimal.Zero)
                    throw new Exception("Item já possui valor de Acréscimo/Desconto");
        }

        /// <summary>
        /// Cancelling with an authorization records it through the Autorizacao setter, then marks
        /// the item inactive, which makes the totals, taxes and limits above read zero.
        /// </summary>
        public void Cancelar(AutorizacaoDto autorizacaoDto)
        {
            Autorizacao = autorizacaoDto;
            Ativo = false;
        }

        public void Cancelar()
        {
            Ativo = false;
        }

        public override string ToString()
        {
            return Descricao;
        }

        public bool Ativo
        {
            get { return GetProperty(() => Ativo); }
            protected set { SetProperty(() => Ativo, value); }
        }

        public ItemDocumentoFiscal ComNumeroItem(int numeroItem)
        {
            NumeroItem = numeroItem;
            return this;
        }

        public ItemDocumentoFiscal ComVendedor(VendedorLocal vendedor)
        {
            // A seller that is already set and is not the 'none' seller is kept; only an empty or
            // 'none' slot is replaced.
            if (HelperObject.IsNotNull(Vendedor) && !Vendedor.IsNenhum) return this;

            Vendedor = vendedor;
            // The seller column is shown only for a non-null seller whose name is not the literal
            // "Nenhum(a)"; the product then checks its commission percentage against this seller.
            ExibirVendedor = Vendedor != null && Vendedor.Nome != "Nenhum(a)" ? Visibility.Visible : Visibility.Collapsed;
            ProdutoServicoLocal.VerificarPercentualComissao(Vendedor);
            return this;
        }

        public ItemDocumentoFiscal ComTabelaPreco(TabelaPrecoLocal tabelaPrecoLocal)
        {
            TabelaPrecoLocal = tabelaPrecoLocal;
            return this;
        }
        
        public ItemDocumentoFiscal ComPermitirVenderAcimaDoLimiteDeDesconto(Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto)
        {
            _permitirVenderAcimaDoLimiteDeDesconto = permitirVenderAcimaDoLimiteDeDesconto;
            return this;
        }

        public ItemDocumentoFiscal ComDepartamentoReferencia(string departamentoReferencia)
        {
            // The text reference is parsed into an ObjectId by TryParseReferencia.
            DepartamentoReferencia = MelriRa.Domain.Core.HelperObjectId.TryParseReferencia(departamentoReferencia);
            return this;
        }

        public IObservable<String> WhenPropertyChanged
        {
            get
            {
                // Each read builds a new observable that attaches a handler to PropertyChanged
                // when subscribed and detaches it on disposal, emitting only the changed
                // property's name.
                return
                    Observable
                        .FromEventPattern<System.ComponentModel.PropertyChangedEventHandler,
                            System.ComponentModel.PropertyChangedEventArgs>(
                            h => PropertyChanged += h,
                            h => PropertyChanged -= h).Select(x => x.EventArgs.PropertyName);
            }
        }


        /// <summary>
        /// Units of this item not yet used by a special condition; VerificarCondicaoEspecial sets
        /// it and clears it on items whose units it has used.
        /// </summary>
        public decimal QuantidadeDisponivel { get; protected set; }

        /// <summary>
        /// Runs when an item is added, with the items already in the document. It does nothing
        /// without a condition or outside its validity window (start of the first day to end of the
        /// last day). Units still available on active items with the same Codigo are pooled with
        /// this item's quantity to decide how many times the condition is met, and every discount
        /// is also sent to the emitter.
        /// </summary>
        public void VerificarCondicaoEspecial(IEnumerable<ItemDocumentoFiscal> listaItens,
            IEmissorService emissorService)
        {
            if (!TemCondicaoEspecial) return;
            if (!(DateTime.Now >= CondicaoEspecial.DataVigenciaInicial.Date &&
                  DateTime.Now <= CondicaoEspecial.DataVigenciaFinal.ToFinalDia())) return;

            var itensDoMesmoCodigo = listaItens.Where(
                x => x.Ativo && x.Codigo == Codigo && x.QuantidadeDisponivel > decimal.Zero).ToList();
            var quantidadeAtual = itensDoMesmoCodigo
                                      .Sum(itemDocumentoFiscal => itemDocumentoFiscal.QuantidadeDisponivel) +
                                  Quantidade;

            // Example: condition quantity 3, 2 units available on earlier items and 1 here give
            // quantidadeAtual 3, one full application and a remainder of 0; 7 units would give two
            // applications and a remainder of 1.
            if (quantidadeAtual >= CondicaoEspecial.Quantidade)
            {
                var vezesQuePodeAplicarCondicaoEspecial = (int)(quantidadeAtual / CondicaoEspecial.Quantidade);
                var quantidadeRestanteCondicaoEspecial = quantidadeAtual % CondicaoEspecial.Quantidade;

                if (HelperObject.Is<CondicaoEspecialPrecoDiferenciadoUltimoItem>(CondicaoEspecial))
                {
                    // Last-item price: only this item is discounted, by the price gap times the
                    // number of full applications. With unit price 10.00, special price 8.00 and
                    // one application the discount is 2.00; the earlier units are then used up and
                    // only the remainder stays available here.
                    Desconto = ((PrecoUnitario - CondicaoEspecial.Preco) *
                                vezesQuePodeAplicarCondicaoEspecial)
                        .ArredondarParaDuasCasasDecimais();
                    emissorService.AplicarDesconto(this, Desconto);
                    ZerarQuantidadeDisponivel(itensDoMesmoCodigo);
                    QuantidadeDisponivel = quantidadeRestanteCondicaoEspecial > decimal.Zero
                        ? quantidadeRestanteCondicaoEspecial
                        : decimal.Zero;
                }
                else if (HelperObject.Is<CondicaoEspecialPrecoDiferenciadoTodosOsItens>(CondicaoEspecial))
                {
                    // All-items price: each unit gets the price gap, and nothing happens when the
                    // special price is above the unit price. Items that already have a discount
                    // are not touched again.
                    var desconto = PrecoUnitario - CondicaoEspecial.Preco;
                    if (desconto >= decimal.Zero)
                    {
                        QuantidadeDisponivel = quantidadeRestanteCondicaoEspecial > decimal.Zero
                            ? quantidadeRestanteCondicaoEspecial
                            : decimal.Zero;
                        // Units discounted on this item: the pooled total minus the remainder kept
                        // here and minus the units that undiscounted earlier items cover
                        // themselves. With 2 units earlier, 1 here and remainder 0 this gives 1,
                        // so this item gets 2.00 and the earlier item gets 4.00.
                        var quantidade = quantidadeAtual - QuantidadeDisponivel -
                                         itensDoMesmoCodigo.Where(
                                                 a => a.Desconto == decimal.Zero)
                                             .Sum(x => x.QuantidadeDisponivel);
                        AplicarDescontoNoItemCorrente(emissorService, quantidadeRestanteCondicaoEspecial,
                            vezesQuePodeAplicarCondicaoEspecial, desconto.ArredondarParaDuasCasasDecimais(), quantidade);

                        foreach (var item in itensDoMesmoCodigo.Where(a => a.Desconto == decimal.Zero))
                        {
                            if (quantidadeRestanteCondicaoEspecial > decimal.Zero)
                            {
                                // With a remainder, an earlier item is discounted on all its units
                                // only if it holds fewer units than the full applications cover;
                                // otherwise it is capped at applications × condition quantity.
                                if (item.Quantidade < vezesQuePodeAplicarCondicaoEspecial *
                                    CondicaoEspecial.Quantidade)
                                {
                                    item.Desconto =
                                        (item.Quantidade * desconto)
                                        .ArredondarParaDuasCasasDecimais();
                                }
                                else
                                {
                                    item.Desconto =
                                        (vezesQuePodeAplicarCondicaoEspecial * CondicaoEspecial.Quantidade * desconto)
                                        .ArredondarParaDuasCasasDecimais();
                                }
                            }
                            else
                            {
                                item.Desconto = (item.Quantidade * desconto).ArredondarParaDuasCasasDecimais();
                            }
                            emissorService.AplicarDesconto(item, item.Desconto);
                        }
                        ZerarQuantidadeDisponivel(itensDoMesmoCodigo);
                    }
                }
            }
            else
            {
                // Below the threshold this item's units stay available to be pooled when later
                // items of the same product arrive.
                QuantidadeDisponivel = Quantidade;
            }

            // Checked after, and independently of, the blocks above. It sums Quantidade (not
            // available units) of active items with the same code. Once the total reaches the
            // condition quantity, every unit of this item and of earlier undiscounted items with
            // available units gets the price gap.
            if (HelperObject.Is<CondicaoEspecialPrecoDiferenciadoTodosOsItensAPartirDeterminadaQuantidade>(
                CondicaoEspecial))
            {
                var desconto = PrecoUnitario - CondicaoEspecial.Preco;
                var quantidadeAcumulada =
                    listaItens.Where(x => x.Ativo && x.Codigo == Codigo && x.Quantidade > 0).Sum(a => a.Quantidade) +
                    Quantidade;
                if (desconto >= decimal.Zero && quantidadeAcumulada >= CondicaoEspecial.Quantidade)
                {
                    AplicarDescontoNoItemCorrente(emissorService, 0, 0, desconto.ArredondarParaDuasCasasDecimais(),
                        Quantidade);
                    foreach (var item in itensDoMesmoCodigo
                        .Where(a => a.Desconto == decimal.Zero))
                    {
                        item.Desconto = (item.Quantidade * desconto).ArredondarParaDuasCasasDecimais();
                        emissorService.AplicarDesconto(item, item.Desconto);
                    }
                }
            }

            if (HelperObject.Is<CondicaoEspecialPercentualDescontoTodosOsItensAPartirDeterminadaQuantidade>(
                CondicaoEspecial))
            {
                // Percentage variant: Preco holds a percentage here, so a unit price of 10.00 at
                // 15 gives 1.50 per unit, truncated to four places for this item and rounded to
                // two on each earlier item.
                var desconto = PrecoUnitario * (CondicaoEspecial.Preco / 100);
                var quantidadeAcumulada =
                    listaItens.Where(x => x.Ativo && x.Codigo == Codigo && x.Quantidade > 0).Sum(a => a.Quantidade) +
                    Quantidade;
                
                if (desconto >= decimal.Zero && quantidadeAcumulada >= CondicaoEspecial.Quantidade)
                {
                    AplicarDescontoNoItemCorrente(emissorService, 0, 0, desconto.TruncarValor(4), Quantidade);
                    foreach (var item in itensDoMesmoCodigo
                        .Where(a => a.Desconto == decimal.Zero))
                    {
                        item.Desconto = (item.Quantidade * desconto).ArredondarParaDuasCasasDecimais();
                        emissorService.AplicarDesconto(item, item.Desconto);
                    }
                }
            }
            
        }

        /// <summary>
        /// Works out this item's condition discount as units times the per-unit value. With a
        /// remainder and fewer units here than the full applications cover, only the units no
        /// longer available are counted. The resulting Desconto is always sent to the emitter, even
        /// when nothing new was set.
        /// </summary>
        private void AplicarDescontoNoItemCorrente(IEmissorService emissorService, decimal quantidadeRestanteCondicaoEspecial,
            decimal numeroVezesAtendeCondicaoEspecial, decimal valorCalculado, decimal quantidade)
        {
            if (quantidadeRestanteCondicaoEspecial > decimal.Zero)
            {                                
                if (Quantidade < numeroVezesAtendeCondicaoEspecial * CondicaoEspecial.Quantidade)
                {
                    var desconto = (Quantidade - QuantidadeDisponivel) * valorCalculado;
                    ProcessarDescontoCondicaoEspecial(desconto);
                }
                else
                {
                    var desconto = quantidade * valorCalculado;
                    ProcessarDescontoCondicaoEspecial(desconto);
                }
            }
            else
            {
                var desconto = quantidade * valorCalculado;
                ProcessarDescontoCondicaoEspecial(desconto);
            }
            emissorService.AplicarDesconto(this, Desconto);
        }

        private void ProcessarDescontoCondicaoEspecial(decimal desconto)
        {
            // Zero or negative amounts leave the current discount unchanged; an amount that would
            // use up the whole Total throws and asks the operator to enter the item differently.
            if (desconto <= decimal.Zero) return;

            if (Total <= desconto.ArredondarParaDuasCasasDecimais())
                throw new Exception("Não é possível aplicar o desconto.\n" +
                                    "Lance o item da condição especial na sua totalidade ou de forma individual.");
            else
                Desconto = desconto.ArredondarParaDuasCasasDecimais();
        }

        /// <summary>
        /// Marks the items' units as used so that later checks do not count them toward another
        /// application.
        /// </summary>
        private static void ZerarQuantidadeDisponivel(List<ItemDocumentoFiscal> itens)
        {
            foreach (var itemDocumentoFiscal in itens)
            {
                itemDocumentoFiscal.QuantidadeDisponivel = 0;
            }
        }
        
        public ItemDocumentoFiscal ComRepassePortalDrogaria(decimal repasse)
        {
            RepassePortalDrogaria = repasse;
            return this;
        }

        public ItemDocumentoFiscal ComDesconto(decimal totalDesconto)
        {
            // Rounded to two decimals here, while ComAcrescimo stores its value as given.
            Desconto = totalDesconto.ArredondarParaDuasCasasDecimais();

            return this;
        }

        public ItemDocumentoFiscal ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;

            return this;
        }

        public ItemDocumentoFiscal ComQuantidadeImprimirAmbienteProducao(decimal quantidadeImprimirAmbienteProducao)
        {
            QuantidadeImprimirAmbienteProducao = quantidadeImprimirAmbienteProducao;

            return this;
        }

        public ItemDocumentoFiscal ComPrecoUnitario(decimal precoUnitario)
        {
            PrecoUnitario = precoUnitario;

            return this;
        }

        public ItemDocumentoFiscal ComIdPromocaoScanntech(string idPromocaoScanntech)
        {
            IdPromocaoScanntech = idPromocaoScanntech;

            return this;
        }

        public ItemDocumentoFiscal ComAplicouPromocaoScanntech(bool aplicouPromocaoScanntech)
        {
            AplicouPromocaoScanntech = aplicouPromocaoScanntech;
            return this;
        }

        public ItemDocumentoFiscal ComAcrescimo(decimal totalAcrescimo)
        {
            Acrescimo = totalAcrescimo;

            return this;
        }

        public ItemDocumentoFiscal ComIndiceAliquotaEcf(int indiceAliquotaEcf)
        {
            IndiceAliquotaEcf = indiceAliquotaEcf;

            return this;
        }

        public void VerificarDescontoPbm(IEmissorService emissorService)
        {
            // Only PBM items that already carry a discount have it sent to the emitter again; for
            // every other item this does nothing.
            if (!(this is ItemDocumentoFiscalPbm) || Desconto == decimal.Zero) return;

            emissorService.AplicarDesconto(this, Desconto);
        }

        public ItemDocumentoFiscal ComPrecoItemMesaConta(decimal itemValorUnitario)
        {
            // Sets the same unit price as ComPrecoUnitario, for an item coming from a table or tab
            // order.
            PrecoUnitario = itemValorUnitario;
            
            return this;
        }

        public ItemDocumentoFiscal ComItemMesaContaReferencia(string itemMesaContaReferencia)
        {
            ItemMesaContaReferencia = itemMesaContaReferencia;

            return this;
        }

        public ItemDocumentoFiscal ComItensMesaContaReferencia(IEnumerable<string> itensMesaContaReferencia)
        {
            ItensMesaContaReferencia = itensMesaContaReferencia.ToListEmptyWhenNull();

            return this;
        }

        public ItemDocumentoFiscal ComDescricaoMenuRapido(string descricaoMenuRapido)
        {
            DescricaoMenuRapido = descricaoMenuRapido;

            return this;
        }

        public MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.IItemDocumentoFiscal ObterItem(
            PreDocumentoFiscal preDocumentoFiscal)
        {
            // Builds the domain movement item from this view model and the pre-document through
            // the fluent factory; CalcularValorIcmsDesonerado relies on it to give the tax rule a
            // full item.
            return FluentFactory<ItemMovimentacaoFactory>.Init()
                .SetarItem(this)
                .SetarPreDocumentoFiscal(preDocumentoFiscal)
                .Criar();
        }

        public void CalcularValorIcmsDesonerado(PreDocumentoFiscal preDocumentoFiscal)
        {
            // When the output setting is off the value is reset to zero, so TotalLiquido equals
            // Total.
            if (!DadosSistema.ConfiguracaoDto.Saida.DescontarValorIcmsDesonerado.Valor)
            {
                ValorIcmsDesonerado = decimal.Zero;
                return;
            }

            var item = ObterItem(preDocumentoFiscal);
            // The tax percentage is given the domain item first and then read; percentages that do
            // not provide the relieved-ICMS value yield zero.
            Percentual?.SetarItem(
                (MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.IItemDocumentoAuxiliarProduto)item);
            ValorIcmsDesonerado =
                HelperObject.To<IPercentualDesonerado>(Percentual)?.ValorICMSDesonerado ?? decimal.Zero;
        }

        public decimal ValorIcmsDesonerado
        {
            get { return GetProperty(() => ValorIcmsDesonerado); }
            set { SetProperty(() => ValorIcmsDesonerado, value); }
        }

        public Visibility ValorIcmsDesoneradoVisivel
        {
            // Computed on read from ValorIcmsDesonerado, which a view must read again to see a
            // change.
            get { return ValorIcmsDesonerado > 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Passes the commission percentage for the chosen price table to the product. Returns
        /// unchanged for no table or the 'none' table, and also when the table accepts only allowed
        /// items and none of its items matches this product's price reference.
        /// </summary>
        public ItemDocumentoFiscal ProcessarComissaoTabelaPreco(
            TabelaPrecoLocal tabelaPrecoLocal)
        {           
            var produtoLocal = HelperObject.To<ProdutoLocal>(ProdutoServicoLocal);
            var produtoEmpresa = produtoLocal?.ProdutoEmpresa;
            
            if (HelperObject.IsNull(tabelaPrecoLocal) || tabelaPrecoLocal.IsNenhuma) return this;
    
            if (tabelaPrecoLocal.TabelaPrecoDto.TipoItensTabelaPreco == TipoItensTabelaPreco.ApenasItensPermitidosPlanoConta &&
                HelperObject.Is<ProdutoLocal>(ProdutoServicoLocal) &&
                !produtoEmpresa.Preco.TabelaPreco.FirstOrDefault(y => y.Id.Equals(tabelaPrecoLocal.Id)).Itens.Any(z => 
                    z.PrecoReferencia.Equals(produtoEmpresa?.PrecoReferencia)))
                return this;
            
            
            // The percentage comes from the table entry whose price reference matches the
            // product's; any missing link along the way gives 0.
            ProdutoServicoLocal.ProcessarComissaoTabelaPreco(tabelaPrecoLocal,
                produtoLocal?.ProdutoEmpresa?.Preco?.TabelaPreco?.FirstOrDefault(y =>
                        y.Id.Equals(tabelaPrecoLocal.Id))?.Itens
                    ?.FirstOrDefault(x => x.PrecoReferencia.Equals(produtoEmpresa?.PrecoReferencia))
                    ?.PercentualComissaoItem ?? 0);

            return this;
        }
        public string ComponentesRemovidosToText
        {
            get { return GetProperty(() => ComponentesRemovidosToText); }
            set { SetProperty(() => ComponentesRemovidosToText, value); }
        }
    }
}
