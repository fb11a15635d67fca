/*
 * Adds the single ItensPorPromocao report with no conditions and declares a dependency on the
 * promotion module. The icon, cadastro color and module getters build a new object on each read,
 * and the color code is loaded from ConfiguracaoCores every time.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Promocao;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class PromocaoItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ItensPorPromocao());
            SetarModuleDependency("PromocaoModulo");
        }

        public override IIcone Icone
        {
            get { return new IconePromocao(); }
        }

        public override ICor Cor
        {
            get { return new CorCadastro(ConfiguracaoCores.Carregar().CodigoCorCadastros); }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.Promocao(); }
        }
    }
}
