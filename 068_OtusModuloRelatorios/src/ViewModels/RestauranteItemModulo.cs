/*
 * Registers eight restaurant reports and the modules they rely on, and supplies the item's icon,
 * colour and module object. CriarRelatorios adds the reports unconditionally in the listed order
 * and then passes PessoaModulo and CardapioModulo as dependency names. Each property getter
 * returns a newly built object on every read.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Restaurante;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class RestauranteItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new MesasContasClientePorPeriodo());
            Relatorios.Adicionar(new MesasContasClientePorPeriodoEHorario());
            Relatorios.Adicionar(new HistoricoBloqueioMesaConta());
            Relatorios.Adicionar(new ItensCancelados());
            Relatorios.Adicionar(new MesasContasClientePorSituacao());
            Relatorios.Adicionar(new VendasPorCardapio());
            Relatorios.Adicionar(new ListaCardapios());
            Relatorios.Adicionar(new TempoDePermanenciaEConsumo());

            // The dependencies are declared after every report is added. Because the names come
            // from nameof, they follow any rename of the two types.
            SetarModuleDependency(new[] { nameof(PessoaModulo), nameof(CardapioModulo) });
        }

        public override IIcone Icone
        {
            get { return new IconeRestaurante(); }
        }

        public override ICor Cor
        {
            get
            {
                // CorSaida is built with CodigoCorSaidas from a freshly loaded configuration, the
                // same pair the two romaneio items use.
                var config = ConfiguracaoCores.Carregar();
                return new CorSaida(config.CodigoCorSaidas);
            }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new Restaurante(); }
        }
    }
}
