/*
 * Builds the report catalogue for the outbound movement item. CriarRelatorios registers report
 * objects one at a time through Relatorios.Adicionar, then passes the names of related modules to
 * SetarModuleDependency. Many reports are added on every call. Others depend on values read from
 * DadosSistema at that moment: the logged company's UF code, the IsPaf, IsFarmacia, IsPet and
 * IsSistemaZenriZoMEI flags, and PodeExecutarFuncao checks on role types. The Icone, Cor and
 * Modulo overrides build a new object on every read, and Cor loads the colour configuration again
 * each time.
 */
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Movimentacao;
using Otus.Modulo.Relatorios.Reports.Movimentacao.Saida;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Style;

namespace Otus.Modulo.Relatorios.ViewModels
{
    /// <summary>
    /// One of several ItemModulo subclasses in this namespace that differ only in the reports they
    /// register, the dependencies they name, and the icon, colour and module they return.
    /// </summary>
    public class MovimentacaoSaidaItemModulo : ItemModulo
    {
        /// <summary>
        /// The registered set follows the DadosSistema state when this runs. Worked case: with both
        /// PodeExecutarFuncao checks false, IsPaf and IsFarmacia false, a UF code other than 26 and
        /// IsSistemaZenriZoMEI true, only the 63 reports outside any if are registered.
        /// </summary>
        protected override void CriarRelatorios()
        {
            // Grupo Entradas x Saidas
            Relatorios.Adicionar(new ListaMovimentacoesPorOrigemETipo(true));
            Relatorios.Adicionar(new ListaMovimentacoesPorOrigemETipoSimplificado(true));
            Relatorios.Adicionar(new ListaMovimentacoesPorInformacaoPesquisa(true));
            Relatorios.Adicionar(new ItensVendidos());
            Relatorios.Adicionar(new ItensVendidosPorFornecedor());
            Relatorios.Adicionar(new ItensVendidos40Colunas());
            Relatorios.Adicionar(new ItensVendidosComDadosPessoa());
            Relatorios.Adicionar(new ItensVendidosAgrupadosPorPessoa());
            Relatorios.Adicionar(new ItensVendidosPorPessoa());
            Relatorios.Adicionar(new ItensVendidosTotalizadosPorPessoa());
            Relatorios.Adicionar(new SaldoEstoqueEntregasFuturas());
            Relatorios.Adicionar(new ItensVendidosComTributacao());
            Relatorios.Adicionar(new ItensVendidosComTributacaoPisCofins());
            Relatorios.Adicionar(new ItensMovimentadosPorOrigem(true));
            Relatorios.Adicionar(new ItensVendidosComTributacaoFcp(true));
            Relatorios.Adicionar(new MovimentacoesPorConvenio());
            Relatorios.Adicionar(new MovimentacoesPorVendedor());
            Relatorios.Adicionar(new VendasPorCliente());
            Relatorios.Adicionar(new VendasPorUf());
            Relatorios.Adicionar(new VendasPorUfDetalhado());
            Relatorios.Adicionar(new MovimentacoesPorMunicipio());
            Relatorios.Adicionar(new VendasPorProduto());
            Relatorios.Adicionar(new VendasPorProdutoMensal());
            Relatorios.Adicionar(new VendasPorProdutoPorOperador());
            Relatorios.Adicionar(new VendasPorOperador());
            Relatorios.Adicionar(new ItensVendidosPorLocalizacao());
            Relatorios.Adicionar(new ItensMovimentadosPorMarca());
            Relatorios.Adicionar(new ItensMovimentadosPorMarcaAgrupadoPorSubgrupo());
            Relatorios.Adicionar(new ItensMovimentadosPorLinha());
            Relatorios.Adicionar(new ItensMovimentadosPorPromocao());
            Relatorios.Adicionar(new RankingMovimentacoesPorProduto(true));
            Relatorios.Adicionar(new VendasCartao());
            Relatorios.Adicionar(new TotalizacaoPorEspeciePdv());
            Relatorios.Adicionar(new TotalizacaoPorEspeciePdv40Colunas());
            Relatorios.Adicionar(new TotalizacaoPorEspeciePdvVendedor());
            Relatorios.Adicionar(new TotalizacaoPorEspeciePdvVendedor40Colunas());
            Relatorios.Adicionar(new VendasComLucro());
            Relatorios.Adicionar(new VendasComLucroProduto());
            Relatorios.Adicionar(new MovimentacaoLucro());
            Relatorios.Adicionar(new RelatorioCartasCorrecao());
            Relatorios.Adicionar(new ListaMovimentacoesPorOrigemTipo40Colunas(true));
            Relatorios.Adicionar(new MovimentacoesPorOperador());
            Relatorios.Adicionar(new DavsEspecificasPorNumero());
            Relatorios.Adicionar(new DavsEspecificasPorNumeroSemValores());
            Relatorios.Adicionar(new DavsPorPeriodo());
            Relatorios.Adicionar(new DavsOsPorPeriodo());
            Relatorios.Adicionar(new PreVendasPorPeriodo());
            Relatorios.Adicionar(new DocumentosFiscaisEletronicosSemXml());
            Relatorios.Adicionar(new ResumoPorMovimentacao(true));
            Relatorios.Adicionar(new ComponentesComposicoesVendidas());
            Relatorios.Adicionar(new ResumoVendas40Colunas());
            Relatorios.Adicionar(new TotalizacaoVendas());
            //Grupom Entradas x Saidas - Difal
            Relatorios.Adicionar(new ListaMovimentacoesPorOrigemETipoDifal());
            // ReSharper disable once PossibleNullReferenceException
            if (DadosSistema.EmpresaLogada.Municipio.Uf.CodigoIbge == 26)
            {
                // Added only when the IBGE code of the UF of the logged company's municipality
                // equals 26.
                Relatorios.Adicionar(new RelatorioCreditoPresumidoSistematicaAtacadista());
            }
            
            //Grupo PDV
            if (DadosSistema.IsPaf)
            {
                // Both ECF reports are added only when DadosSistema.IsPaf is true.
                Relatorios.Adicionar(new VendasPorEcf());
                Relatorios.Adicionar(new TotalizacaoPorEcf());
            }

            //Grupo Farmácia
            if (DadosSistema.IsFarmacia)
            {
                // Only installations flagged IsFarmacia receive these two reports.
                Relatorios.Adicionar(new MedicamentosControladosVendidos());
                Relatorios.Adicionar(new MovimentacoesSemReceita());
            }

            //Grupo de segmentacao
            if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), 
                                                typeof(Administrador), 
                                                typeof(AdministradorIndustria)))
            {
                // This block runs only when PodeExecutarFuncao accepts the Gerencial,
                // Administrador and AdministradorIndustria types. Once it passes, four of its
                // reports are always added, and HistoricoObjeto is also held back when IsPet is
                // true.
                Relatorios.Adicionar(new ComposicoesVendidas());
                if (!DadosSistema.IsPet)
                {
                    Relatorios.Adicionar(new HistoricoObjeto());
                }
                Relatorios.Adicionar(new ListaMovimentacoesPorOrigemTipoESegmentacao(true));
                Relatorios.Adicionar(new VendasPorTipoSegmentacao());
                Relatorios.Adicionar(new ItensVendidosPorSegmentacao());
            }

            // This check is made separately, with Gerencial left out of the type list, so its
            // outcome can differ from the check above.
            if (DadosSistema.PodeExecutarFuncao(typeof(Administrador),
                                                typeof(AdministradorIndustria)))
            {
                Relatorios.Adicionar(new OrcamentosPorPeriodo());
            }

            //Grupo Impostos
            if (!DadosSistema.IsSistemaZenriZoMEI)
            {
                // The whole tax group is skipped when IsSistemaZenriZoMEI is true. That covers 18
                // reports plus ObjetosPorDataGarantia.
                Relatorios.Adicionar(new ApuracaoSintegra());
                Relatorios.Adicionar(new ApuracaoIcms());
                Relatorios.Adicionar(new ApuracaoIcmsPorMovimentacao());
                Relatorios.Adicionar(new ApuracaoPisCofins());
                Relatorios.Adicionar(new ResumoDiarioPorCfopCst(true));
                Relatorios.Adicionar(new ResumoDiarioPorCfopCstPis(true));
                Relatorios.Adicionar(new ResumoDiarioPorCfopCstCofins(true));
                Relatorios.Adicionar(new ResumoPorCfop(true));
                Relatorios.Adicionar(new ResumoPisCofinsDiario(false));
                Relatorios.Adicionar(new ResumoPisCofinsMovimentacao(false));
                Relatorios.Adicionar(new ApuracaoPisCofinsItens(false));
                Relatorios.Adicionar(new ApuracaoPisCofinsItensDetalhado(false));
                Relatorios.Adicionar(new RelacaoDeNotasFiscais(true));
                Relatorios.Adicionar(new ResumoPisCofins(false));
                Relatorios.Adicionar(new ListaMovimentacoesPorOrigemETipoComImpostos(true));
                Relatorios.Adicionar(new TotalizacaoPorNcm(false));
                Relatorios.Adicionar(new TotalMovimentadoPorTributacao());
                // IsPet removes ObjetosPorDataGarantia here, in the same way HistoricoObjeto is
                // held back in the segmentation block.
                if (!DadosSistema.IsPet)
                {
                    Relatorios.Adicionar(new ObjetosPorDataGarantia());
                }
                Relatorios.Adicionar(new SaidasSubstituicaoTributariaPorProduto());
            }

            //Grupo Listagens
            Relatorios.Adicionar(new TotalMovimentadoPorCfop());
            // These listing reports, starting with TotalMovimentadoPorCfop above, come after all
            // the conditional groups and are added regardless of any flag.
            Relatorios.Adicionar(new ItensMovimentadosPorVendedor());
            Relatorios.Adicionar(new TotalMovimentacoesPorMesPorVendedor());
            Relatorios.Adicionar(new TotalMovimentacoesPorMesPorTipo());
            Relatorios.Adicionar(new VendasPorAdministradoraCartao());
            Relatorios.Adicionar(new ItensMovimentadosPorDepartamento());
            Relatorios.Adicionar(new MovimentacoesComDescontoCashback());
            Relatorios.Adicionar(new TicketMedioPorOrigemETipo());
            Relatorios.Adicionar(new TicketMedioPorOrigemETipoItens());
            Relatorios.Adicionar(new TotalMovimentadoPorVendedor());

            // Called only after every report is registered. The seven module names are plain
            // string literals, so the compiler does not check them against actual module names.
            SetarModuleDependency("PessoaModulo"
                                  , "ObjetoModulo"
                                  , "UsuarioModulo"
                                  , "ProdutoServicoModulo"
                                  , "MovimentacaoModulo"
                                  , "GrupoModulo"
                                  , "OperacaoFiscalModulo"
                                  );
        }

        /// <summary>
        /// Expression-bodied, so each read returns a new IconeMovimentacaoSaida.
        /// </summary>
        public override MelriRa.Infrastructure.Crosscutting.Interfaces.IIcone Icone => new IconeMovimentacaoSaida();

        /// <summary>
        /// Each read calls ConfiguracaoCores.Carregar() and wraps its CodigoCorSaidas in a new
        /// CorSaida. PedidoIfoodItemModulo uses the same colour code.
        /// </summary>
        public override MelriRa.Infrastructure.Crosscutting.Interfaces.ICor Cor => new CorSaida(ConfiguracaoCores.Carregar().CodigoCorSaidas);

        /// <summary>
        /// Returns a new MovimentacaoSaida on every read, linking this report item to that module.
        /// </summary>
        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo => new MovimentacaoSaida();
    }
}
