/*
 * Turns a Perfil into a PerfilMobileDto2 whose Descricao is copied from the profile and whose
 * other properties each hold the answer to one TestarRestricaoCliente question about an area and
 * an action. The single-item extension builds the whole DTO in one object initializer and then
 * hands it, with the source profile, to EntityProjection.ProjectedAsDto. The collection extension
 * runs every element through that same single-item method, so both paths share one mapping. No
 * state is kept between calls, and the methods can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Usuarios
{
    /// <summary>
    /// Static holder for extension methods on Perfil and on sequences of Perfil. All mapping rules
    /// sit in ProjectedAsMobileDto, so a new DTO flag only needs one initializer entry there to
    /// reach both the single and the collection projections.
    /// </summary>
    public static class PerfilMobileProjection
    {
        /// <summary>
        /// Builds the DTO flag by flag: each property gets the result of
        /// perfil.TestarRestricaoCliente called with a new instance of an area type and a new
        /// instance of an action type. For example, PontoVendaAbrirGaveta comes from the pair
        /// PontoDeVenda and PermitirAbrirGaveta. Several properties read the same pair:
        /// PedidosVendaAdicionar and PedidosVendaEditar both use MovimentacaoSaida with ManterDav,
        /// and the Visualizar check on MovimentacaoSaida feeds the pedidos, orçamentos and ordens
        /// de serviço viewing flags. Changing one of these pairs therefore changes every flag that
        /// shares it. PermitirVenderAbaixoPrecoCusto is tested twice, once against PontoDeVenda and
        /// once against MovimentacaoSaida, giving two separate flags.
        /// </summary>
        public static PerfilMobileDto2 ProjectedAsMobileDto(this Perfil perfil)
        {
            // When HelperObject.IsNull reports the profile as missing, a default-constructed DTO
            // is returned and no restriction test runs, so callers always get an object instead of
            // null. Otherwise the filled DTO and the profile go to
            // EntityProjection.ProjectedAsDto, and its result is cast back to PerfilMobileDto2.
            // That cast throws InvalidCastException at run time if the call returns an object of
            // another type. Descricao goes through ToStringEmptyWhenNull, so a missing description
            // does not reach the DTO as null.
            return HelperObject.IsNull(perfil)
                ? new PerfilMobileDto2()
                : (PerfilMobileDto2)EntityProjection.ProjectedAsDto(new PerfilMobileDto2
                {
                    Descricao = perfil.Descricao.ToStringEmptyWhenNull(),

                    PessoasVisualizar = perfil.TestarRestricaoCliente(new Pessoa(), new Visualizar()),
                    PessoasAdicionar = perfil.TestarRestricaoCliente(new Pessoa(), new Adicionar()),
                    PessoasEditar = perfil.TestarRestricaoCliente(new Pessoa(), new Atualizar()),
                    ProdutosServicosVisualizar =
                        perfil.TestarRestricaoCliente(new ProdutoServico(), new Visualizar()),
                    ConfiguracoesVisualizar =
                        perfil.TestarRestricaoCliente(new Configuracao(), new Visualizar()),
                    ConfiguracoesEditar =
                        perfil.TestarRestricaoCliente(new Configuracao(), new Visualizar()),
                    PontoVendaVisualizar =
                        perfil.TestarRestricaoCliente(new PontoDeVenda(), new Visualizar()),

                    PontoVendaAplicarDescontoAcrescimo =
                        perfil.TestarRestricaoCliente(
                            new PontoDeVenda(),
                            new PermitirDescontoAcrescimo()
                            ),

                    PontoVendaAbrirGaveta =
                        perfil.TestarRestricaoCliente(
                            new PontoDeVenda(),
                            new PermitirAbrirGaveta()
                            ),

                    PontoVendaVenderPrazo =
                        perfil.TestarRestricaoCliente(
                            new PontoDeVenda(),
                            new PermitirVendaPrazo()
                            ),

                    PontoVendaVenderCheque =
                        perfil.TestarRestricaoCliente(
                            new PontoDeVenda(),
                            new PermitirVendaCheque()
                            ),

                    PontoVendaVenderDepositoBancario =
                        perfil.TestarRestricaoCliente(
                            new PontoDeVenda(),
                            new PermitirVendaDepositoBancario()
                            ),
                    
                    PontoVendaUltrapassarLimiteCredito =
                        perfil.TestarRestricaoCliente(
                            new PontoDeVenda(),
                            new PermitirUltrapassarLimiteCredito()
                            ),

                    PontoVendaCancelarItem =
                        perfil.TestarRestricaoCliente(
                            new PontoDeVenda(),
                            new PermitirCancelarItemDocumentoFiscal()
                            ),

                    ContasVisualizar = perfil.TestarRestricaoCliente(new Conta(), new Visualizar()),

                    PedidosVendaVisualizar =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new Visualizar()),

                    PedidosVendaAdicionar =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new ManterDav()),

                    PedidosVendaEditar =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new ManterDav()),

                    OrcamentosVisualizar =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new Visualizar()),

                    OrcamentosAdicionar =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new ManterOrcamento()),

                    OrcamentosEditar =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new ManterOrcamento()),

                    OrdensServicoVisualizar =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new Visualizar()),

                    OrdensServicoAdicionar =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new ManterDavOs()),

                    OrdensServicoEditar =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new ManterDavOs()),

                    MovimentacaoSaidaPermitirDesconto =
                        perfil.TestarRestricaoCliente(
                            new MovimentacaoSaida(),
                            new PermitirDesconto()
                            ),

                    ManterNotaFiscalEletronicaSaida =
                        perfil.TestarRestricaoCliente(
                            new MovimentacaoSaida(),
                            new ManterNotaFiscalEletronicaSaida()),

                    AgendamentosVisualizar =
                        perfil.TestarRestricaoCliente(new Agendamento(), new Visualizar()),

                    AgendamentosAdicionar =
                        perfil.TestarRestricaoCliente(
                            new Agendamento(),
                            new Adicionar()
                            ),

                    AgendamentosEditar =
                        perfil.TestarRestricaoCliente(new Agendamento(), new Atualizar()),

                    ProdutosServicosVisualizarPrecoCusto =
                        perfil.TestarRestricaoCliente(
                            new ProdutoServico(),
                            new VisualizarPrecoCusto()),

                    MovimentacaoSaidaCancelarItem =
                        perfil.TestarRestricaoCliente(
                            new MovimentacaoSaida(),
                            new PermitirCancelarItemDocumentoFiscal()),

                    MovimentacaoSaidaAlterarDataHoraEmissao =
                        perfil.TestarRestricaoCliente(
                            new MovimentacaoSaida(),
                            new PermitirAlterarDataHoraEmissao()),

                    ProdutosServicosVisualizarPrecoVenda =
                        perfil.TestarRestricaoCliente(
                            new ProdutoServico(),
                            new VisualizarPrecoVenda()),

                    RestaurantesVisualizar =
                        perfil.TestarRestricaoCliente(new Restaurante(), new Visualizar()),

                    RestaurantesAdicionar =
                        perfil.TestarRestricaoCliente(new Restaurante(), new Adicionar()),

                    RestaurantesEditar =
                        perfil.TestarRestricaoCliente(new Restaurante(), new Atualizar()),

                    RestaurantesCancelarItemMesaConta =
                        perfil.TestarRestricaoCliente(
                            new Restaurante(),
                            new PermitirCancelarItemMesaConta()),

                    RestaurantesIndicarGarcomNenhum =
                        perfil.TestarRestricaoCliente(
                            new Restaurante(),
                            new PermitirIndicarGarcomNenhum()),

                    RestaurantesReimprimirItensRestaurante =
                        perfil.TestarRestricaoCliente(
                            new Restaurante(),
                            new PermitirReimprimirItensRestaurante()),

                    RestaurantesTransferenciaMesaConta =
                        perfil.TestarRestricaoCliente(
                            new Restaurante(),
                            new PermitirTransferenciaMesaConta()),

                    PermitirReimprimirTicket =
                        perfil.TestarRestricaoCliente(
                            new PontoDeVenda(),
                            new PermitirReimprimirTicket()),

                    PermitirVisualizarFluxoCaixa =
                        perfil.TestarRestricaoCliente(new FluxoCaixa(), new Visualizar()),

                    PermitirVisualizarMovimentosConta =
                        perfil.TestarRestricaoCliente(
                            new MovimentoConta(),
                            new Visualizar()),

                    ObjetosAdicionar =
                        perfil.TestarRestricaoCliente(new Objeto(), new Adicionar()),

                    ObjetosEditar =
                        perfil.TestarRestricaoCliente(new Objeto(), new Atualizar()),

                    PontoVendaVenderDinheiro =
                        perfil.TestarRestricaoCliente(new PontoDeVenda(), new PermitirVendaDinheiro()),

                    PermitirVenderAbaixoPrecoCusto =
                        perfil.TestarRestricaoCliente(new PontoDeVenda(), new PermitirVenderAbaixoPrecoCusto()),

                    PermitirAlterarDavDavOsEntregue =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new PermitirAlterarDavDavOsEntregue()),

                    PermitirAlterarDavDavOsPronto =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new PermitirAlterarDavDavOsPronto()),

                    PermitirInutilizar =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new PermitirInutilizar()),

                    PermitirAprovarOrcamento =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new PermitirAprovarOrcamento()),

                    PermitirAprovarOrcamentoAtrasado =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new PermitirAprovarOrcamentoAtrasado()),

                    AnimalVisualizar =
                        perfil.TestarRestricaoCliente(new Animal(), new Visualizar()),

                    AnimalAdicionar =
                        perfil.TestarRestricaoCliente(new Animal(), new Adicionar()),

                    AnimalEditar =
                        perfil.TestarRestricaoCliente(new Animal(), new Atualizar()),

                    PermitirVenderAbaixoPrecoCustoMovimentacaoSaida =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new PermitirVenderAbaixoPrecoCusto()),

                    PermitirOptarPorNaoSomarComissao =
                        perfil.TestarRestricaoCliente(new PontoDeVenda(), new PermitirOptarPorNaoSomarComissao()),

                    PermitirAtualizarTicket =
                        perfil.TestarRestricaoCliente(new GerenciadorTicket(), new Atualizar()),

                    PermitirAdicionarTicket =
                        perfil.TestarRestricaoCliente(new GerenciadorTicket(), new Adicionar()),

                    PessoaVisualizarOutrasInformacoes=
                        perfil.TestarRestricaoCliente(new Pessoa(), new VisualizarOutrasInformacoes()),

                    ProdutoServicoVisualizarOutrasInformacoes =
                        perfil.TestarRestricaoCliente(new ProdutoServico(), new VisualizarOutrasInformacoes()),

                    PermitirEntregarDavDavOs =
                        perfil.TestarRestricaoCliente(new MovimentacaoSaida(), new PermitirEntregarDavDavOs()),

                    PermitirAtualizarPreco =
                        perfil.TestarRestricaoCliente(new ProdutoServico(), new PermitirAtualizarPreco()),

                    EtiquetasAdicionar =
                        perfil.TestarRestricaoCliente(new Etiqueta(), new Adicionar()),

                    EtiquetasAtualizar =
                        perfil.TestarRestricaoCliente(new Etiqueta(), new Atualizar()),

                    ProdutosServicosAtualizar =
                        perfil.TestarRestricaoCliente(new ProdutoServico(), new Atualizar()),

                    PessoaPermitirVisualizarEOuImprimirValoresPessoa =
                        perfil.TestarRestricaoCliente(new Pessoa(), new PermitirVisualizarEOuImprimirValoresPessoa()),


                }, perfil);
        }

        /// <summary>
        /// Projects a sequence of profiles with the same rules as the single-item method, so a
        /// profile and a list containing it yield equal flags. An empty input always produces an
        /// empty sequence instead of null, so callers can enumerate the result without a null
        /// check.
        /// </summary>
        public static IEnumerable<PerfilMobileDto2> ProjectedAsCollectionMobileDto(
            this IEnumerable<Perfil> perfis)
        {
            // Converts the incoming sequence once with ToListEmptyWhenNull and keeps the result.
            // Both the emptiness test and the projection below then work on this same object
            // rather than enumerating the caller's sequence twice.
            var itensSalvos = perfis.ToListEmptyWhenNull();

            // An input with no elements takes this early exit, so Select is never reached for it.
            if (!itensSalvos.Any())
            {
                // A fresh List typed as IEnumerable is returned for the empty case. Each empty
                // call therefore gets its own instance, and nothing is shared between callers.
                IEnumerable<PerfilMobileDto2> mobileDto2S2 =
                    new List<PerfilMobileDto2>();

                // The caller gets the empty list here, never null.
                return mobileDto2S2;
            }

            // Select is deferred, so no DTO is built until the caller enumerates the result. Every
            // fresh enumeration rebuilds all DTOs and repeats every restriction test; a caller
            // that reads the result more than once should materialize it first. Elements that are
            // null go through the null branch of ProjectedAsMobileDto and come out as default
            // DTOs. They are not skipped, so the output has as many items as the list.
            return itensSalvos.Select(ProjectedAsMobileDto);
        }
    }
}
