/*
 * Builds the report list for the MovimentacaoEntrada module entry. CriarRelatorios always adds a
 * general set, then adds further groups depending on flags read from DadosSistema, and finally
 * declares dependencies on three other modules. A pharmacy system gets one extra report. Callers
 * passing the PodeExecutarFuncao check get three more, and every system other than ZenriZoMEI gets
 * the fiscal group. The icon, colour and module properties build new objects on each read.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Movimentacao;
using Otus.Modulo.Relatorios.Reports.Movimentacao.Entrada;
using ICor = MelriRa.Infrastructure.Crosscutting.Interfaces.ICor;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class MovimentacaoEntradaItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            //Geral
            Relatorios.Adicionar(new ListaMovimentacoesPorOrigemETipo(false));
            Relatorios.Adicionar(new ListaMovimentacoesPorOrigemETipoSimplificado(false));
            Relatorios.Adicionar(new ListaMovimentacoesPorInformacaoPesquisa(false));
            Relatorios.Adicionar(new ComprasPorFornecedor());
            Relatorios.Adicionar(new ItensCompradosPorFornecedor());
            Relatorios.Adicionar(new ItensCompradosPorPessoa());
            Relatorios.Adicionar(new ItensCompradosPorMarca());
            Relatorios.Adicionar(new ItensCompradosPorLinha());
            Relatorios.Adicionar(new RankingMovimentacoesPorProduto(false));
            Relatorios.Adicionar(new ResumoPorMovimentacao(false));
            //Farmácia
            if (DadosSistema.IsFarmacia)
                Relatorios.Adicionar(new MedicamentosControladosComprados());
            //Gerencial
            if (DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Gerencial),
                typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador),
                typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria)))
            {
                // Reached only when PodeExecutarFuncao returns true for the three system types
                // passed above; otherwise these three reports are never added.
                Relatorios.Adicionar(new ListaPedidosDeCompra());
                Relatorios.Adicionar(new ListaMovimentacoesPorOrigemTipoESegmentacao(false));
                Relatorios.Adicionar(new ItensCompradosPorSegmentacao());
            }
            // Negated check: the fiscal block below is added for every system except ZenriZoMEI,
            // and skipped entirely there.
            if (!DadosSistema.IsSistemaZenriZoMEI)
            {
                Relatorios.Adicionar(new RelacaoDeNotasFiscais(false));
                // Within this block the boolean argument is true for the PIS/COFINS and NCM
                // reports and false for the CFOP/CST and note-relation ones, so copy it per report
                // rather than per group.
                Relatorios.Adicionar(new ResumoPisCofins(true));
                Relatorios.Adicionar(new TotalizacaoPorNcm(true));
                Relatorios.Adicionar(new ApuracaoIcms());
                Relatorios.Adicionar(new ApuracaoIcmsPorMovimentacao());
                Relatorios.Adicionar(new ApuracaoPisCofins());
                Relatorios.Adicionar(new ResumoDiarioPorCfopCst(false));
                Relatorios.Adicionar(new ResumoDiarioPorCfopCstPis(false));
                Relatorios.Adicionar(new ResumoDiarioPorCfopCstCofins(false));
                Relatorios.Adicionar(new ResumoPorCfop(false));
                Relatorios.Adicionar(new ResumoPisCofinsDiario(true));
                Relatorios.Adicionar(new ResumoPisCofinsMovimentacao(true));
                Relatorios.Adicionar(new ApuracaoPisCofinsItens(true));
                Relatorios.Adicionar(new ApuracaoPisCofinsItensDetalhado(true));
                Relatorios.Adicionar(new RelacaoNotasEntrada());
                Relatorios.Adicionar(new ListaMovimentacoesPorOrigemETipoComImpostos(false));
                Relatorios.Adicionar(new ProdutosComercializadosPorFornecedor());
                Relatorios.Adicionar(new EntradasSubstituicaoTributariaPorProduto());
                Relatorios.Adicionar(new EntradasSubstituicaoTributariaPorProdutoCfopCstCsosn());
            }
            // Added after all conditional groups, so these two appear in every configuration
            // regardless of the flags above.
            Relatorios.Adicionar(new ItensMovimentadosPorOrigem(false));
            Relatorios.Adicionar(new ItensVendidosComTributacaoFcp(false));
            // Dependencies are declared last, after every report has been added, and all three
            // module names use nameof.
            SetarModuleDependency(nameof(PessoaModulo), nameof(MovimentacaoModulo), nameof(ProdutoServicoModulo));
        }
        public override IIcone Icone => new IconeMovimentacaoEntrada();
        /// <summary>
        /// The colour uses the incoming colour code from a fresh ConfiguracaoCores.Carregar() call
        /// on each read.
        /// </summary>
        public override ICor Cor => new CorEntrada(ConfiguracaoCores.Carregar().CodigoCorEntradas);
        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo => new MelriRa.Infrastructure.Crosscutting.Module.MovimentacaoEntrada();
    }
}
