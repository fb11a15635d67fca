/*
 * Sets up the PromocaoScanntech item of the reports module with three reports, two module
 * dependencies, and the icon, auxiliary colour and module object. The properties are declared
 * before CriarRelatorios here, but member order has no effect. The method still adds the reports
 * before it declares the dependencies.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.PromocaoScanntech;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class PromocaoScanntechItemModulo : ItemModulo
    {
        public override IIcone Icone
        {
            get { return new IconePromocaoScanntech(); }
        }

        public override ICor Cor
        {
            get
            {
                // Each read loads the colour configuration again and wraps its auxiliary colour
                // code.
                var config = ConfiguracaoCores.Carregar();
                return new CorAuxiliares(config.CodigoCorAuxiliares);
            }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new PromocaoScanntech(); }
        }

        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ItensVendidosComPromocaoScanntech());
            Relatorios.Adicionar(new VendasPorProdutoComPromocaoScanntech());
            Relatorios.Adicionar(new ListaMovimentacoesScanntech());

            // nameof turns these into the strings ProdutoServicoModulo and
            // PromocaoScanntechModulo.
            SetarModuleDependency(new[] { nameof(ProdutoServicoModulo), nameof(PromocaoScanntechModulo) });
        }
    }
}
