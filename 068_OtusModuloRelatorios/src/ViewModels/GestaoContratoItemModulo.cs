/*
 * Defines the contract-management entry of the reports module, coloured with the financial colour
 * code and backed by the GestaoContrato module object, both rebuilt per read. CriarRelatorios adds
 * three contract reports: the full list, a list by due date and a summary list. It then declares
 * the person and contract modules as dependencies, each in its own call.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Relatorios.Reports.GestaoContrato;

namespace Otus.Modulo.Relatorios.ViewModels
{
    using Modulo = MelriRa.Infrastructure.Crosscutting.Module.Modulo;

    public class GestaoContratoItemModulo : ItemModulo
    {
        public override IIcone Icone
        {
            get { return new IconeGestaoContrato(); }
        }

        public override ICor Cor
        {
            get { return new CorFinanceiro(ConfiguracaoCores.Carregar().CodigoCorFinanceiros); }
        }
        public override Modulo Modulo
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Module.GestaoContrato(); }
        }

        protected override void CriarRelatorios()
        {
            Relatorios.Adicionar(new ListaContratos());
            Relatorios.Adicionar(new ListaContratosPorVencimento());
            Relatorios.Adicionar(new ListaContratosSintetico());

            SetarModuleDependency("PessoaModulo");
            SetarModuleDependency("GestaoContratoModulo");
        }
    }
}
