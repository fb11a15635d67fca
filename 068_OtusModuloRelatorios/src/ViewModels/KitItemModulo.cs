/*
 * Kit report module: CriarRelatorios adds one ItensPorKit report and declares a dependency on
 * "KitModulo". The icon, colour and module properties build new objects on each read, and the
 * colour comes from the loaded cadastro colour code.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Kit;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class KitItemModulo : ItemModulo
    {
        public KitItemModulo()
        {
        }

        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ItensPorKit());

            // The dependency is set during CriarRelatorios, so ModuleDependencies stays empty
            // until SetarService has run.
            SetarModuleDependency("KitModulo");
        }

        public override IIcone Icone => new IconeKit();

        public override ICor Cor => new CorCadastro(ConfiguracaoCores.Carregar().CodigoCorCadastros);

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo => new MelriRa.Infrastructure.Crosscutting.Module.Kit();
    }
}
