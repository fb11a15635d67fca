/*
 * Defines the auxiliary-tools entry of the reports module. Its only report is BackupsRestaurados,
 * and it declares no module dependency. Icone, Cor and Modulo return new objects on each read: Cor
 * uses the auxiliary colour code, and Modulo returns a Configuracao instance.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Auxiliares;
namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class AuxiliaresItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new BackupsRestaurados());
        }

        public override IIcone Icone
        {
            get { return new IconeAuxiliar(); }
        }

        public override ICor Cor
        {
            get { return new CorAuxiliares(ConfiguracaoCores.Carregar().CodigoCorAuxiliares); }
        }
        public override Modulo Modulo
        {
            get { return new Configuracao(); }
        }
    }
}
