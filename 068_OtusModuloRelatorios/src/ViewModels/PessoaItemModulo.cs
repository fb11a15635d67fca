/*
 * Registers the person-related reports for this report module and links it to the person module.
 * It derives from ItemModulo and overrides the report-creation hook along with the icon, color and
 * module getters. CriarRelatorios adds most reports with no conditions. It gates the rest on flags
 * and role checks read from DadosSistema, then records the module dependency by name. The getters
 * build a fresh object on every read instead of caching one.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Pessoa;
using Otus.Modulo.Relatorios.Reports.ProdutoServico;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class PessoaItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            #region Pessoa
            Relatorios.Adicionar(new Aniversariantes());
            Relatorios.Adicionar(new ClientesCreditoDisponivel());
            Relatorios.Adicionar(new ClientesCashbackDisponivel());
            Relatorios.Adicionar(new ClientesCreditoServico());
            Relatorios.Adicionar(new ClientesCurvaAbc());
            Relatorios.Adicionar(new ClientesCurvaAbcPorTipoMovimentacao());
            Relatorios.Adicionar(new ClientesCurvaAbcPorProduto());
            Relatorios.Adicionar(new ClientesInadimplentes());
            Relatorios.Adicionar(new ComissoesPorColaborador());
            Relatorios.Adicionar(new ComissoesPorColaborador40Colunas());            
            Relatorios.Adicionar(new HistoricoPessoa());
            Relatorios.Adicionar(new PessoasPorTipoCadastro());
            Relatorios.Adicionar(new PessoasPorUf());
            Relatorios.Adicionar(new PessoasPorMunicipio());
            Relatorios.Adicionar(new PessoasPorTabelaPreco());
            Relatorios.Adicionar(new PessoasPorBairro());
            // These two are qualified with Infraestrutura.Reports rather than coming from the
            // Reports.Pessoa namespace imported above.
            Relatorios.Adicionar(new Infraestrutura.Reports.FichaCadastral());
            Relatorios.Adicionar(new Infraestrutura.Reports.FichaCadastral40Colunas());
            Relatorios.Adicionar(new ClientesQueDeixaramDeComprar());
            Relatorios.Adicionar(new ClientesNaoComprarPorPeriodo());
            // This check is negated: ObjetosPorPessoa is added in every configuration except when
            // IsPet is true.
            if (!DadosSistema.IsPet)
                Relatorios.Adicionar(new ObjetosPorPessoa());
            Relatorios.Adicionar(new HistoricoPessoa40Colunas());
            // The segmentation report is added only when PodeExecutarFuncao accepts one of the
            // three role types passed here.
            if(
                DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria))
            )
                Relatorios.Adicionar(new PessoasPorSegmentacao());
            // The three optical reports are added as a group, so with IsOtica false none of them
            // appears.
            if (DadosSistema.IsOtica)
            {
                Relatorios.Adicionar(new InformacoesOticasPorPessoa());
                Relatorios.Adicionar(new ClientesPorPrescritor());
                Relatorios.Adicionar(new LivroRegistroAviamentoReceituarioOptico());                
            }
            // Left out when DadosSistema.IsSistemaZenriZoMEI is set.
            if (!DadosSistema.IsSistemaZenriZoMEI)
            {
                Relatorios.Adicionar(new ServicosPorTecnico());
                Relatorios.Adicionar(new ServicosPorTecnicoComComissao());
                Relatorios.Adicionar(new PessoasPorCampoPesquisa());
            }

            // PerfilUsuario sits outside every condition, so it is added in every configuration.
            Relatorios.Adicionar(new PerfilUsuario());
            #endregion

            // The dependency is given as a module name string, so the compiler does not catch a
            // mistyped name.
            SetarModuleDependency("PessoaModulo");
        }

        public override IIcone Icone
        {
            get { return new IconePessoa(); }
        }

        public override ICor Cor
        {
            // ConfiguracaoCores.Carregar() runs on each read of Cor, and the cadastro color code
            // it returns feeds a new CorCadastro.
            get { return new CorCadastro(ConfiguracaoCores.Carregar().CodigoCorCadastros); }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.Pessoa(); }
        }

    }
}
