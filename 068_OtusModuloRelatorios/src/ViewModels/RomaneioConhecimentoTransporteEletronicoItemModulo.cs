/*
 * Registers two RomaneioConhecimentoTransporteEletronico reports and declares the matching module
 * as the item's single dependency. The layout follows the RomaneioCarga item: a CorSaida colour,
 * plus icon and module getters that each return a new instance per read.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.RomaneioConhecimentoTransporteEletronico;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class RomaneioConhecimentoTransporteEletronicoItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new RomaneiosConhecimentoTransporteEletronicoPorPeriodoSituacao());
            Relatorios.Adicionar(new RomaneiosConhecimentoTransporteEletronicoPorCidadeBairro());

            // nameof yields the string RomaneioConhecimentoTransporteEletronicoModulo, so renaming
            // that type keeps this entry in step.
            SetarModuleDependency(new[] { nameof(RomaneioConhecimentoTransporteEletronicoModulo) });
        }

        public override IIcone Icone
        {
            get { return new IconeRomaneioConhecimentoTransporteEletronico(); }
        }

        public override ICor Cor
        {
            get
            {
                // The configuration is loaded again on every read, and its CodigoCorSaidas is
                // wrapped in a new CorSaida.
                var config = ConfiguracaoCores.Carregar();
                return new CorSaida(config.CodigoCorSaidas);
            }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new RomaneioConhecimentoTransporteEletronico(); }
        }
    }
}
