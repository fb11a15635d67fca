/*
 * Registers the product and service reports for the report module and declares its dependencies on
 * the product/service, price-table and person modules. A long fixed list is added first. Further
 * reports are then gated on DadosSistema flags (MEI, pharmacy, head office, support user), on role
 * checks through PodeExecutarFuncao, and on an additional-module check. The icon, color and module
 * getters each construct a new object per read, and the cadastro color code is reloaded from
 * ConfiguracaoCores on every read of Cor.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.ProdutoServico;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class ProdutoServicoItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new LucroMovimentacaoProduto());
            Relatorios.Adicionar(new CadastroProdutosServicos());
            Relatorios.Adicionar(new ListaProdutos());
            Relatorios.Adicionar(new ListaProdutosCatalogo());
            Relatorios.Adicionar(new ListaServicos());
            Relatorios.Adicionar(new LogAlteracaoComposicao());
            Relatorios.Adicionar(new ListaProdutosTributos());
            Relatorios.Adicionar(new ListaProdutosTributosEstaduais());
            Relatorios.Adicionar(new MovimentacaoProdutoServico());
            Relatorios.Adicionar(new MontagemDesmontagemComposicao());
            Relatorios.Adicionar(new ComponentesUtilizadosMontagemComposicao());
            Relatorios.Adicionar(new ProdutoCurvaAbc());
            Relatorios.Adicionar(new Rotatividade());
            Relatorios.Adicionar(new ComparativoAnualSaidasPorProduto());
            Relatorios.Adicionar(new ListaProdutosTributacoesFederais());
            Relatorios.Adicionar(new ListaProdutosTributacoesFederaisComCestENcm());
            Relatorios.Adicionar(new ListaProdutosTributacoesEstaduais());
            Relatorios.Adicionar(new ListaProdutosTributacoesEstaduaisComCestENcm());
            Relatorios.Adicionar(new ListaProdutosTributacoesIbsCbsComCestENcm());
            Relatorios.Adicionar(new ListaProdutosMarcas());
            Relatorios.Adicionar(new ListaProdutosLinhas());
            Relatorios.Adicionar(new ProdutosPorFornecedor());
            Relatorios.Adicionar(new ConsultaProdutoLog());
            Relatorios.Adicionar(new ConsultaProdutoIMendesLog()) ;
            Relatorios.Adicionar(new ListaProdutosAlteracaoPreco());
            Relatorios.Adicionar(new ListaProdutosGtinInvalido());
            Relatorios.Adicionar(new ListaProdutosNcmInvalido());
            Relatorios.Adicionar(new ListaProdutosPorIndicePrecoVendaMarcaSubgrupo());

            // This MEI check and the one below are opposites. As long as IsMEI reads the same both
            // times, exactly one of AlteracaoEstoqueMei and ListaSaldoIcmsStRetidoPorProduto is
            // added.
            if (DadosSistema.IsMEI)
                Relatorios.Adicionar(new AlteracaoEstoqueMei());

            if (!DadosSistema.IsMEI)
                Relatorios.Adicionar(new ListaSaldoIcmsStRetidoPorProduto());

            if (DadosSistema.IsFarmacia)
                Relatorios.Adicionar(new MedicamentosControlados());

            // The seven composition, grid, lot and serial reports are added only when
            // PodeExecutarFuncao accepts one of the three role types.
            if (
                DadosSistema.PodeExecutarFuncao(typeof (Gerencial), typeof (Administrador), typeof(AdministradorIndustria))
            )
            {
                Relatorios.Adicionar(new Composicao());
                Relatorios.Adicionar(new ProdutoGrade());
                Relatorios.Adicionar(new HistoricoMovimentacaoLote());
                Relatorios.Adicionar(new HistoricoMovimentacaoSerial());
                Relatorios.Adicionar(new ListaProdutosLotesValidade());
                Relatorios.Adicionar(new ListaProdutosLotes());
                Relatorios.Adicionar(new ListaProdutosSeriais());
            }

            // Either test is enough. A user who fails the role check still gets both price-table
            // reports when ContemModuloAdicional reports the ListaNecessidadeReposicao add-on,
            // whose enum value is cast to int for the call.
            if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria))
                || DadosSistema.ContemModuloAdicional((int)eTipoModuloAdicional.ListaNecessidadeReposicao))
            {
                Relatorios.Adicionar(new ProdutosServicosTabelaPreco());
                Relatorios.Adicionar(new ProdutosServicosTabelaPrecoComQuantidade());
            }

            // This check is narrower than the ones above: Gerencial is not passed, only
            // Administrador and AdministradorIndustria.
            if (DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)))
            {
                Relatorios.Adicionar(new ListaProdutoServicosCondicaoEspecial());
            }

            // Both flags must hold, so a configuration with IsMatrizFilial true but IsMatriz false
            // gets no consolidated price list.
            if (DadosSistema.IsMatrizFilial &&
               DadosSistema.IsMatriz)
                Relatorios.Adicionar(new ListaPrecosProdutoServicoConsolidado());

            // The stock conference and integrity reports appear only while UsuarioSuporteLogado is
            // true.
            if (DadosSistema.UsuarioSuporteLogado)
            {
                Relatorios.Adicionar(new ConferenciaEstoque());
                Relatorios.Adicionar(new IntegridadeEstoque());
            }
                

            // Three module names go in one call, and as strings the compiler does not check them.
            SetarModuleDependency("ProdutoServicoModulo", "TabelaPrecoModulo", "PessoaModulo");
        }

        public override IIcone Icone
        {
            get { return new IconeProdutoServico(); }
        }

        public override ICor Cor
        {
            get { return new CorCadastro(ConfiguracaoCores.Carregar().CodigoCorCadastros); }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.ProdutoServico(); }
        }
    }
}
