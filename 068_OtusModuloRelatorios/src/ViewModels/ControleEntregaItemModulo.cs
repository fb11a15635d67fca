/*
 * Defines the delivery-control entry of the reports module, coloured with the exit colour code and
 * backed by the ControleEntrega module object, each rebuilt on every read. CriarRelatorios
 * registers the control list and a per-product report, then names PessoaModulo as a dependency.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.ControleEntrega;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class ControleEntregaItemModulo : ItemModulo
    {
        public override IIcone Icone
        {
            get { return new IconeControleEntrega(); }
        }

        public override ICor Cor
        {
            get { return new CorSaida(ConfiguracaoCores.Carregar().CodigoCorSaidas); }
        }

        public override Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.ControleEntrega(); }
        }

        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ListaControleEntrega());
            Relatorios.Adicionar(new ControlesEntregaPorProduto());
            
            SetarModuleDependency("PessoaModulo");

        }
    }
}
