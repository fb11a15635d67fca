/*
 * Registers the shift reports and declares the shift and user modules as dependencies.
 * ResumoJornada is added only when the system is not ZenriZoMEI. The item's icon, auxiliary colour
 * and module object come from getters that build new objects on every read.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Turno;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class TurnoItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ConferenciaTurno());
            Relatorios.Adicionar(new ConferenciaTurno40Colunas());
            Relatorios.Adicionar(new ConferenciaTurnoSintetico());
            Relatorios.Adicionar(new SangriasSuprimentosPeriodo());
            Relatorios.Adicionar(new SangriasSuprimentosPeriodo40Colunas());
            Relatorios.Adicionar(new ConferenciaFaltasSobrasPeriodo());

            // When DadosSistema.IsSistemaZenriZoMEI is true, the list ends with the six reports
            // above. Otherwise ResumoJornada is appended seventh, after
            // ConferenciaFaltasSobrasPeriodo.
            if (!DadosSistema.IsSistemaZenriZoMEI)
            { Relatorios.Adicionar(new ResumoJornada()); }

            // This call sits outside the check above, so the dependency names TurnoModulo and
            // UsuarioModulo are set in both cases.
            SetarModuleDependency(new[] { nameof(TurnoModulo), nameof(UsuarioModulo) });
        }

        public override IIcone Icone
        {
            get { return new IconeTurno(); }
        }

        public override ICor Cor
        {
            get
            {
                var config = ConfiguracaoCores.Carregar();
                return new CorAuxiliares(config.CodigoCorAuxiliares);
            }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new Turno(); }
        }
    }
}
