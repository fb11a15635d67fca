/*
 * Defines the MenuRapido report-module entry: its icon, a colour from the loaded cadastro colour
 * code and its module object. CriarRelatorios adds two listing reports, then declares a dependency
 * on ProdutoServicoModulo.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.MenuRapido;
using ICor = MelriRa.Infrastructure.Crosscutting.Interfaces.ICor;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class MenuRapidoItemModulo : ItemModulo
    {
        public override IIcone Icone => new IconeMenuRapido();
        public override ICor Cor => new CorCadastro(ConfiguracaoCores.Carregar().CodigoCorCadastros);
        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo => new MenuRapido();
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ListaGrupoMenu());
            Relatorios.Adicionar(new ListaMenus());
            // The only dependency declared here is ProdutoServicoModulo, given by nameof so a
            // renamed or missing class breaks the build rather than a string.
            SetarModuleDependency(nameof(ProdutoServicoModulo));
        }
    }
}
