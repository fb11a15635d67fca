/*
 * Builds the main-menu item for one module inside one menu group. Callers pass the module, the
 * group, the tile service and the quick-access service through the chained setter methods, then
 * call Criar. Criar first picks a block by the exact runtime type of the group. Inside that block
 * it tests the module with Is<T>() in a fixed order and returns a new item for the first test that
 * passes, built from the group and the two services. A few tests also read static state on
 * DadosSistema, and Criar returns null when nothing matches.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Menus.Models.Menus.Grupo;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    /// <summary>
    /// Mutable builder: the four fields keep their values between Criar calls. One instance can
    /// produce items for several modules by calling SetarModulo again before each Criar, and the
    /// group and services set earlier are reused. Criar reads the fields only when it runs, so the
    /// setters may be called in any order.
    /// </summary>
    public class ItemMenuPrincipalFactory
    {
        /// <summary>
        /// The type is written out in full because this code sits inside namespace
        /// Otus.Modulo.Menus.Models.Menus.Principal. There, a bare Modulo would bind to the
        /// enclosing namespace Otus.Modulo rather than to the module class. Criar only reads this
        /// field inside a group block whose type matches, and then calls Is&lt;T&gt;() on it, so a
        /// null value throws at that point.
        /// </summary>
        private MelriRa.Infrastructure.Crosscutting.Module.Modulo _modulo;
        /// <summary>
        /// Criar compares the exact runtime type of this object against the seven group types, so
        /// it must be set before Criar. A null value makes the first GetType() call throw
        /// NullReferenceException.
        /// </summary>
        private IGrupo _grupo;
        /// <summary>
        /// Passed unchanged as the second constructor argument to every item Criar builds. Criar
        /// never checks it, so a null here reaches the item as null.
        /// </summary>
        private ITilesService _tileService;
        /// <summary>
        /// Passed unchanged as the third constructor argument to every item Criar builds. Like the
        /// tile service, it is not checked for null here.
        /// </summary>
        private DalroTorRapidoService _acessoRapidoService;

        /// <summary>
        /// Stores the quick-access service and returns the same factory, so the call can be chained
        /// with the other setters. Calling it again replaces the earlier value for any later Criar
        /// call.
        /// </summary>
        public ItemMenuPrincipalFactory SetarAcessoRapidoService(DalroTorRapidoService acessoRapidoService)
        {
            _acessoRapidoService = acessoRapidoService;

            return this;
        }

        /// <summary>
        /// Stores the tile service and returns this same instance for chaining. The value is used
        /// only when Criar builds an item, so setting it after the other fields changes nothing.
        /// </summary>
        public ItemMenuPrincipalFactory SetarTileService(ITilesService tilesService)
        {
            _tileService = tilesService;

            return this;
        }

        /// <summary>
        /// Stores the group whose exact runtime type decides which block of module tests Criar
        /// runs. An instance of a subclass of, for example, Cadastro matches none of the blocks,
        /// because GetType() == typeof(...) is an exact comparison and not an is-check.
        /// </summary>
        public ItemMenuPrincipalFactory SetarGrupo(IGrupo grupo)
        {
            _grupo = grupo;

            return this;
        }

        /// <summary>
        /// Stores the module that Criar tests with Is&lt;T&gt;(). Setting a different module and
        /// calling Criar again gives the item for that module, with the group and services kept
        /// from before.
        /// </summary>
        public ItemMenuPrincipalFactory SetarModulo(MelriRa.Infrastructure.Crosscutting.Module.Modulo modulo)
        {
            _modulo = modulo;

            return this;
        }

        /// <summary>
        /// Runs one group block and then its module tests from top to bottom, returning on the
        /// first test that passes. If more than one Is&lt;T&gt;() test could succeed for the same
        /// module, the earliest one in the block decides, so the order of the tests matters. Each
        /// item is built with the same three arguments: the group, the tile service and the
        /// quick-access service. Every path that builds nothing ends in the final return null, so
        /// callers must handle a null result.
        /// </summary>
        public ItemMenuPrincipal Criar()
        {
            // The group blocks test exact types, so at most one of them can match a given group.
            // When a block matches but none of its module tests passes, control runs through the
            // remaining type checks, which all fail for that same type, and ends at return null.
            if (_grupo.GetType() == typeof(Cadastro))
            {
                // Module.Grupo is written out in full because the file imports namespace
                // Otus.Modulo.Menus.Models.Menus.Grupo. Inside this namespace, a bare Grupo would
                // bind to that sibling namespace rather than to the module type.
                if (_modulo.Is<MelriRa.Infrastructure.Crosscutting.Module.Grupo>())
                {
                    return new GrupoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<ProdutoServico>())
                {
                    return new ProdutoServicoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Usuario>())
                {
                    return new UsuarioItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Perfil>())
                {
                    return new PerfilItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Grade>())
                {
                    return new GradeItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Pessoa>())
                {
                    return new PessoaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<TabelaPreco>())
                {
                    return new TabelaPrecoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<RelacaoProdutoFornecedor>())
                {
                    return new RelacaoProdutoFornecedorItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<RelacaoVendedorCliente>())
                {
                    return new RelacaoVendedorClienteItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Promocao>())
                {
                    return new PromocaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<PromocaoScanntech>())
                {
                    return new PromocaoScanntechItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Kit>())
                {
                    return new KitItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<TributacaoMunicipal>())
                {
                    return new TributacaoMunicipalItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<TributacaoEstadual>())
                {
                    return new TributacaoEstadualItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<TributacaoFederal>())
                {
                    return new TributacaoFederalItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<TributacaoIbsCbs>())
                {
                    return new TributacaoIbsCbsItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                // The module type and the item type do not share a root name here: the
                // OperacaoFiscal module gets OperacoesFiscaisItemMenuPrincipal.
                if (_modulo.Is<OperacaoFiscal>())
                {
                    return new OperacoesFiscaisItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                // The Tanque module maps to TanqueBombaBicoItemMenuPrincipal, so the item class
                // name cannot be found by searching for the module name alone.
                if (_modulo.Is<Tanque>())
                {
                    return new TanqueBombaBicoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Cardapio>())
                {
                    return new CardapioItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<MenuRapido>())
                {
                    return new MenuRapidoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                // The GrupoMenu module maps to GrupoMenuRapidoItemMenuPrincipal. This test comes
                // after the MenuRapido test, so a module for which both tests would pass gets the
                // MenuRapido item.
                if (_modulo.Is<GrupoMenu>())
                {
                    return new GrupoMenuRapidoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<AtualizacaoGrupoComplemento>())
                {
                    return new AtualizacaoGrupoComplementoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Marca>())
                {
                    return new MarcaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<AnuncioMercadoLivre>())
                {
                    return new AnuncioMercadoLivreItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<AnuncioShopee>())
                {
                    return new AnuncioShopeeItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                // The ConsultaProduto module maps to
                // ConsultaProdutoParametrizaSoftAdvIntegraItemMenuPrincipal. It is tested before
                // ConsultaProdutoIMendes, and the first passing test wins.
                if (_modulo.Is<ConsultaProduto>())
                {
                    return new ConsultaProdutoParametrizaSoftAdvIntegraItemMenuPrincipal(_grupo,
                                                                                         _tileService,
                                                                                         _acessoRapidoService);

                }
                if (_modulo.Is<ConsultaProdutoIMendes>())
                {
                    return new ConsultaProdutoIMendesItemMenuPrincipal(_grupo,
                                                                                         _tileService,
                                                                                         _acessoRapidoService);

                }
                // This branch builds MoedaMenuPrincipal, whose name lacks the Item part that the
                // other item types in the block carry.
                if (_modulo.Is<Moeda>())
                {
                    return new MoedaMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<RelacionamentoCliente>())
                {
                    return new RelacionamentoClientelItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<RelacaoEspecieConta>())
                {
                    return new RelacaoEspecieContaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<RelacaoCfopDevolucao>())
                {
                    return new RelacaoCfopDevolucaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Animal>())
                {
                    return new AnimalItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Hospedagem>())
                {
                    return new HospedagemItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Locacao>())
                {
                    return new LocacaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<AgrupamentoQuarto>())
                {
                    return new AgrupamentoQuartoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                // The && short-circuits, so DadosSistema.EmpresaLogada is read only when the
                // module is PropriedadeRural. When the logged-in company is not a rural producer,
                // this branch is skipped and the TipoSegmentacao and Meta tests still run. For a
                // module that is only PropriedadeRural, none of them passes, the Cadastro block
                // ends and Criar returns null, so no menu item exists for it.
                if (_modulo.Is<PropriedadeRural>() && DadosSistema.EmpresaLogada.IsProdutorRural)
                {
                    return new PropriedadeRuralItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<TipoSegmentacao>())
                {
                    return new TipoSegmentacaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Meta>())
                {
                    return new MetaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
            }
            // Only a group whose exact type is Entrada reaches these ten module tests. A Cadastro
            // group whose module was not matched above also passes through this line, but the type
            // test fails for it.
            if (_grupo.GetType() == typeof(Entrada))
            {
                if (_modulo.Is<FatorConversao>())
                {
                    return new FatorConversaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<MontagemComposicao>())
                {
                    return new MontagemComposicaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<MovimentacaoEntrada>())
                {
                    return new MovimentacaoEntradaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<MovimentacaoCtrc>())
                {
                    return new MovimentacaoCtrcItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<ManifestacaoDestinatario>())
                {
                    return new ManifestacaoDestinatarioItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<ManifestacaoDestinatarioCte>())
                {
                    return new ManifestacaoDestinatarioCteItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<RelacaoDadosFornecedorEntrada>())
                {
                    return new RelacaoDadosFornecedorEntradaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<RelacaoPisCofinsEntrada>())
                {
                    return new RelacaoPisCofinsEntradaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<SugestaoCompra>())
                {
                    return new SugestaoCompraItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Cotacao>())
                {
                    return new CotacaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
            }
            // Block for groups of exact type Saida. Three of its tests carry extra conditions,
            // point of sale and iFood, and each falls through to the next test when its condition
            // is false.
            if (_grupo.GetType() == typeof(Saida))
            {
                if (_modulo.Is<Objeto>())
                {
                    return new ObjetoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<MovimentacaoSaida>())
                {
                    return new MovimentacaoSaidaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<Restaurante>())
                {
                    return new RestauranteItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<MapaMesa>())
                {
                    return new MapaMesaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Delivery>())
                {
                    return new DeliveryItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<ControleEntrega>())
                {
                    return new ControleEntregaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                // DadosSistema.PodeAbrirPontoDeVenda() is called only when the module is
                // PontoDeVenda, because && stops at a false left side. When the call returns
                // false, the remaining Saida tests run. With a plain PontoDeVenda module none of
                // them passes, so Criar returns null and the point-of-sale item is left out of the
                // menu.
                if (_modulo.Is<PontoDeVenda>() && DadosSistema.PodeAbrirPontoDeVenda())
                {
                    return new PontoDeVendaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<FarmaciaPopular>())
                {
                    return new FarmaciaPopularItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<ConhecimentoTransporteEletronico>())
                {
                    return new ConhecimentoTransporteEletronicoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<ManifestoEletronicoDocumentoFiscal>())
                {
                    return new ManifestoEletronicoDocumentoFiscalItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<OrdemServico>())
                {
                    return new OrdemServicoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<RomaneioCarga>())
                {
                    return new RomaneioCargaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<RomaneioConhecimentoTransporteEletronico>())
                {
                    return new RomaneioConhecimentoTransporteEletronicoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<Devolucao>())
                {
                    return new DevolucaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                // The PainelPedidosRestaurante module maps to PainelPedidosItemMenuPrincipal,
                // whose name drops the Restaurante part.
                if (_modulo.Is<PainelPedidosRestaurante>())
                {
                    return new PainelPedidosItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<AutoatendimentoBalanca>())
                {
                    return new AutoatendimentoBalancaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                // Example trace: with a Saida group, a PedidoIfood module and
                // DadosSistema.IfoodDisponivel false, this test fails. Control then tests
                // PedidoMercadoLivre, PedidoShopee, PedidoEcommerce and ValePresente in turn. If
                // none passes, it leaves the block, fails the four remaining group type tests and
                // returns null.
                if (_modulo.Is<PedidoIfood>() && DadosSistema.IfoodDisponivel)
                {
                    return new PedidoIfoodItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if(_modulo.Is<PedidoMercadoLivre>())
                {
                    return new PedidoMercadoLivreItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<PedidoShopee>())
                {
                    return new PedidoShopeeItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<PedidoEcommerce>())
                {
                    return new PedidoEcommerceItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<ValePresente>())
                {
                    return new ValePresenteItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
            }
            // Block for groups of exact type Financeiro. None of its tests reads DadosSistema, so
            // the result depends only on the group and the module.
            if (_grupo.GetType() == typeof(Financeiro))
            {
                if (_modulo.Is<PlanoConta>())
                {
                    return new PlanoContaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<CentroCusto>())
                {
                    return new CentroCustoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Conta>())
                {
                    return new ContaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<MovimentoConta>())
                {
                    return new MovimentoContaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Pagamento>())
                {
                    return new PagamentoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Recebimento>())
                {
                    return new RecebimentoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<GestaoBoleto>())
                {
                    return new GestaoBoletoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                // This branch builds FormaPagamentoMenuPrincipal, which has no Item in its name,
                // unlike its neighbours.
                if (_modulo.Is<FormaPagamento>())
                {
                    return new FormaPagamentoMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Comissao>())
                {
                    return new ComissaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                // RenegociacaoECobranca is tested before RenegociacaoPagamento. They are separate
                // module types with separate items, and whichever test passes first decides.
                if (_modulo.Is<RenegociacaoECobranca>())
                {
                    return new RenegociacaoECobrancaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<RenegociacaoPagamento>())
                {
                    return new RenegociacaoPagamentoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Cheque>())
                {
                    return new ChequeItemMenuPrincipal(_grupo,_tileService,_acessoRapidoService);
                }
                if (_modulo.Is<FluxoCaixa>())
                {
                    return new FluxoCaixaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Balancete>())
                {
                    return new BalanceteItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Transferencia>())
                {
                    return new TransferenciaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<TransacaoPbm>())
                {
                    return new TransacaoPbmItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<GestaoContrato>())
                {
                    return new GestaoContratoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
            }

            // Block for groups of exact type Auxiliar, the longest list after Cadastro. It has no
            // extra conditions, and a module not listed here falls through to return null.
            if (_grupo.GetType() == typeof(Auxiliar))
            {
                if (_modulo.Is<EmailModelo>())
                {
                    return new EmailModeloItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<MensagemWhatsappModelo>())
                {
                    return new MensagemWhatsappModeloItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Configuracao>())
                {
                    return new ConfiguracaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<ConfiguracaoDFe>())
                {
                    return new ConfiguracaoDFeItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Etiqueta>())
                {
                    return new EtiquetaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Inutilizacao>())
                {
                    return new InutilizacaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<DeclaracaoExportacao>())
                {
                    return new DeclaracaoExportacaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<TipoPersonalizado>())
                {
                    return new TipoPersonalizadoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<GeradorArquivoBalanca>())
                {
                    return new GeradorArquivoBalancaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<GeradorArquivoTerminalConsulta>())
                {
                    return new GeradorArquivoTerminalConsultaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<GeradorArquivoEtiquetas>())
                {
                    return new GeradorArquivoEtiquetasItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<GestaoEmpresarial>())
                {
                    return new GestaoEmpresarialItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<DemonstrativoResultado>())
                {
                    return new DemonstrativoResultadoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Turno>())
                {
                    return new TurnoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Relatorio>())
                {
                    return new RelatorioItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<ImportacaoAbcFarma>())
                {
                    return new ImportacaoAbcFarmaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<ImportacaoGuiaDaFarmacia>())
                {
                    return new ImportacaoGuiaDaFarmaciaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Agendamento>())
                {
                    return new AgendamentoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<ConferenciaEstoque>())
                {
                    return new ConferenciaEstoqueItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Mensagem>())
                {
                    return new MensagemItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<OpcaoNotificacao>())
                {
                    return new OpcaoNotificacaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                // Shopee and MercadoLivre here are separate module types from AnuncioShopee and
                // AnuncioMercadoLivre in the Cadastro block, and from PedidoShopee and
                // PedidoMercadoLivre in the Saida block. Which item a module gets therefore
                // depends on both its own type and the group it is paired with.
                if (_modulo.Is<Shopee>())
                {
                    return new ShopeeItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<MercadoLivre>())
                {
                    return new MercadoLivreItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<SincronizacaoEcommerce>())
                {
                    return new SincronizacaoEcommerceItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Internacao>())
                {
                    return new InternacaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if(_modulo.Is<GestaoSincronizacaoScanntech>())
                {
                    return new GestaoSincronizacaoScanntechItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if(_modulo.Is<GerenciamentoRotinaDiaria>())
                {
                    return new GerenciamentoRotinaDiariaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<GestaoCashback>())
                {
                    return new GestaoCashbackItemMenuPrincipal(_grupo,_tileService,_acessoRapidoService);
                }
                if (_modulo.Is<GerenciadorSenha>())
                {
                    return new GerenciadorSenhaItemMenuPrincipal(_grupo,_tileService,_acessoRapidoService);
                }
                if (_modulo.Is<GerenciadorTicket>())
                {
                    return new GerenciadorTicketItemMenuPrincipal(_grupo,_tileService,_acessoRapidoService);
                }

                if (_modulo.Is<GestaoSincronizacaoHospedagemFNRH>())
                {
                    return new GestaoSincronizacaoHospedagemFNRHItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<GestaoSincronizacaoGalsazaPro>())
                {
                    return new GestaoSincronizacaoGalsazaProItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

                if (_modulo.Is<GestaoCodigoIdentificadorOperacaoTransporte>())
                {
                    return new GestaoCodigoIdentificadorOperacaoTransporteItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }

            }

            // Block for groups of exact type Industria. Its tests have no extra conditions.
            if (_grupo.GetType() == typeof(Industria))
            {
                if (_modulo.Is<JornadaTrabalho>())
                {
                    return new JornadaTrabalhoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Feriado>())
                {
                    return new FeriadoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<Custo>())
                {
                    return new CustoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<EncargoSocial>())
                {
                    return new EncargoSocialItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<MaoObra>())
                {
                    return new MaoObraItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<CustoIndireto>())
                {
                    return new CustoIndiretoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if(_modulo.Is<SimuladorCusto>())
                {
                    return new SimuladorCustoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<FaseProducao>())
                {
                    return new FaseProducaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<OrcamentoIndustria>())
                {
                    return new OrcamentoIndustriaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<EstoqueFisico>())
                {
                    return new EstoqueFisicoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<OrdemProducao>())
                {
                    return new OrdemProducaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<OrdemDesmontagem>())
                {
                    return new OrdemDesmontagemItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<ProgramacaoIndustria>())
                {
                    return new ProgramacaoIndustriaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                // AtualizacaoCustoMateriaPrima is the second-to-last test in the Industria block.
                // A module that passes none of these tests leaves the block, fails the final group
                // type test and gets null.
                if(_modulo.Is<AtualizacaoCustoMateriaPrima>())
                {
                    return new AtualizacaoCustoMateriaPrimaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<SubstituicaoMateriaPrima>())
                {
                    return new SubstituicaoMateriaPrimaItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
            }

            // Last group block, for groups of exact type ArquivosFiscaisEletronicos. A group of
            // any type other than the seven tested gets null without any module test being run.
            if (_grupo.GetType() == typeof(ArquivosFiscaisEletronicos))
            {
                if (_modulo.Is<GeradorArquivoSpedFiscal>())
                {
                    return new GeradorArquivoSpedFiscalItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<GeradorArquivoEfdContribuicao>())
                {
                    return new GeradorArquivoEfdContribuicaoItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<GeradorArquivoSintegra>())
                {
                    return new GeradorArquivoSintegraItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                // As with PropriedadeRural in the Cadastro block, IsProdutorRural is read only
                // after the module test passes. When the company is not a rural producer, the
                // remaining file-generator tests run, and for this module none of them passes, so
                // the result is null.
                if (_modulo.Is<GeradorArquivoLivroCaixaDigitalProdutorRural>() && DadosSistema.EmpresaLogada.IsProdutorRural)
                {
                    return new GeradorArquivoLivroCaixaDigitalProdutorRuralItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<GeradorArquivoContabilidade>())
                {
                    return new GeradorArquivoContabilidadeItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<ExportarArquivoContabilidade>())
                {
                    return new ExportarArquivoContabilidadeItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if(_modulo.Is<GeradorArquivoInventario>())
                {
                    return new GeradorArquivoInventarioItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if(_modulo.Is<Sngpc>())
                {
                    return new SngpcItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<LivroMovimentacaoCombustivel>())
                {
                    return new LivroMovimentacaoCombustivelItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<GestaoPainelContabil>())
                {
                    return new GestaoPainelContabilItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
                if (_modulo.Is<GestaoSincronizacaoDominio>())
                {
                    return new GestaoSincronizacaoDominioItemMenuPrincipal(_grupo, _tileService, _acessoRapidoService);
                }
            }

            // Reached when the group's exact type matches no block, when no module test in the
            // matching block passes, or when a guard on DadosSistema is false. Callers receive
            // null rather than an exception in all of these cases.
            return null;
        }
    }
}
