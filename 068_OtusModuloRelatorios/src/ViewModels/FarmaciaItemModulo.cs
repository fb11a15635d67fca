/*
 * Builds the pharmacy item of the reports module, with part of its report list gated by a
 * permission check, and supplies the icon, colour and module object that the base ItemModulo
 * exposes. CriarRelatorios fills the inherited Relatorios collection, and each property getter
 * builds a new object on every read.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.Farmacia;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class FarmaciaItemModulo : ItemModulo
    {
        protected override void CriarRelatorios()
        {
            // The six balance and monthly-relation reports are added only when the permission
            // check for Sngpc with VisualizarRelatorioBalanco passes. Otherwise the list holds
            // TransacoesPbm alone.
            if (DadosSistema.VerificarPermissao<Sngpc, VisualizarRelatorioBalanco>())
            {
                Relatorios.Adicionar(new BalancoAquisicaoMedicamentoLivroDefinitivo());
                Relatorios.Adicionar(new BalancoAquisicaoMedicamentoParaConferencia());
                Relatorios.Adicionar(new BalancoAquisicaoMedicamentoSemClasseTerapeutica());
                Relatorios.Adicionar(new RelacaoMensalVendasMedicamentosSujeitosControleEspecial());
                Relatorios.Adicionar(new RelacaoMensalNotificacaoReceitaA());
                Relatorios.Adicionar(new RelacaoMensalNotificacaoReceitaB());
            }

            // This report is added outside the permission block, so it is registered in every
            // case, after the gated reports when they are present.
            Relatorios.Adicionar(new TransacoesPbm());
        }

        public override IIcone Icone
        {
            get { return new IconeSngpc(); }
        }

        public override ICor Cor
        {
            get
            {
                // ConfiguracaoCores.Carregar is called on every read of Cor, and the result is not
                // kept in a field.
                var config = ConfiguracaoCores.Carregar();
                return new CorAuxiliares(config.CodigoCorAuxiliares);
            }
        }

        public override MelriRa.Infrastructure.Crosscutting.Module.Modulo Modulo
        {
            get { return new Farmacia(); }
        }
    }
}
