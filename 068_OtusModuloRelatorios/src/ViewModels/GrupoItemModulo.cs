/*
 * Defines the product-group entry of the reports module with nine reports: sales, purchases, and
 * product and price lists by group or subgroup, plus an ABC curve. The reports keep their
 * insertion order, since no sort is called. The colour comes from the registration colour code.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Grupo;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class GrupoItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ItensVendidosPorSubGrupo());
            Relatorios.Adicionar(new ItensCompradosPorSubGrupo());
            Relatorios.Adicionar(new VendasPorGrupo());
            Relatorios.Adicionar(new VendasPorSubgrupo());
            Relatorios.Adicionar(new VendasPorDiaSemanaSubgrupo());
            Relatorios.Adicionar(new ListaProdutosSubGrupos());
            Relatorios.Adicionar(new ListaPrecoProdutosSubGrupos());
            Relatorios.Adicionar(new ListaProdutosGrupos());
            Relatorios.Adicionar(new GrupoCurvaAbc());

            // Both dependency names go in a single call here, whereas other entries call
            // SetarModuleDependency once per module.
            SetarModuleDependency("ProdutoServicoModulo", "GrupoModulo");
        }
        
        public override IIcone Icone
        {
            get { return new IconeGrupo(); }
        }

        public override ICor Cor
        {
            get { return new CorCadastro(ConfiguracaoCores.Carregar().CodigoCorCadastros); }
        }

        public override Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.Grupo(); }
        }
    }
}
