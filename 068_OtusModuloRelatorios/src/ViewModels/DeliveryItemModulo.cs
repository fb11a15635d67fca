/*
 * Defines the delivery entry of the reports module with four reports: deliveries per deliverer, a
 * per-deliverer summary, items entered in delivery, and scheduled deliveries. They are added in
 * that order without sorting. Icone, Cor and Modulo build new objects on each read, Cor uses the
 * exit colour code, and PessoaModulo is the declared dependency.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Delivery;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class DeliveryItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new EntregasPorEntregador());
            Relatorios.Adicionar(new ResumoEntregasPorEntregador());
            Relatorios.Adicionar(new ItensLancadosNoDelivery());
            Relatorios.Adicionar(new EntregasProgramadas());

            SetarModuleDependency("PessoaModulo");

        }

        public override IIcone Icone
        {
            get { return new IconeDelivery(); }
        }

        public override ICor Cor
        {
            get { return new CorSaida(ConfiguracaoCores.Carregar().CodigoCorSaidas); }
        }

        public override Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.Delivery(); }
        }
    }
}
