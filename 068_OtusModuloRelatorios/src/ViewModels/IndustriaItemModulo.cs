/*
 * Registers eighteen industry reports for the reports module and names the modules they depend on.
 * It also supplies the item's icon, industry colour and module object. CriarRelatorios adds every
 * report unconditionally, in the listed order, to the inherited Relatorios collection and then
 * calls SetarModuleDependency. Each property getter builds a new object on every read.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Industria;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class IndustriaItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new Orcamentos());
            Relatorios.Adicionar(new ProdutosPorEstoqueFisico());
            Relatorios.Adicionar(new HistoricoProdutosPorEstoqueFisico());
            Relatorios.Adicionar(new ItensProduzidos());
            Relatorios.Adicionar(new InsumosConsumidos());
            Relatorios.Adicionar(new ItensProduzidosComInsumosUtilizados());
            Relatorios.Adicionar(new ProdutosProduzidosComInsumosUtilizados());
            Relatorios.Adicionar(new CustosDiretos());
            Relatorios.Adicionar(new CustosIndiretos());
            Relatorios.Adicionar(new MovimentacoesInternas());
            Relatorios.Adicionar(new OrdensProducao());
            Relatorios.Adicionar(new Colaboradores());
            Relatorios.Adicionar(new Programacoes());
            Relatorios.Adicionar(new Desmontagens());
            Relatorios.Adicionar(new InsumosNecessariosProgramacoes());
            Relatorios.Adicionar(new InsumosNecessariosOrdensProducao());
            Relatorios.Adicionar(new ProdutosPorMateriaPrima());
            Relatorios.Adicionar(new TempoOrdensProducao());

            // nameof turns each type into its simple name, so the array holds the four strings
            // PessoaModulo, EstoqueFisicoModulo, ProdutoServicoModulo and OrdemProducaoModulo.
            // Renaming one of these types changes its string at compile time.
            SetarModuleDependency(new[] { nameof(PessoaModulo), nameof(EstoqueFisicoModulo), nameof(ProdutoServicoModulo), nameof(OrdemProducaoModulo) });
        }

        public override IIcone Icone
        {
            get { return new IconeIndustria(); }
        }

        public override ICor Cor
        {
            get
            {
                // The colour configuration is loaded on every read, and its CodigoCorIndustrias is
                // used rather than the auxiliary code used by the pharmacy and shift items.
                var config = ConfiguracaoCores.Carregar();
                return new CorIndustria(config.CodigoCorIndustrias);
            }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new Industria(); }
        }
    }
}
