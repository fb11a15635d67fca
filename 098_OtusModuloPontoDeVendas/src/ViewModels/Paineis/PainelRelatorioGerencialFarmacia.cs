/*
 * Pharmacy variant of the managerial-report panel. The load and register flow is the same, and the
 * predefined catalogue is extended with the FarmaciaPopular report.
 */
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelRelatorioGerencialFarmacia : PainelRelatorioGerencial
    {
        public PainelRelatorioGerencialFarmacia(IEcfService ecfService, Seletor<IPainel> seletor)
            : base(ecfService, seletor)
        {
        }

        protected override List<RelatorioGerencial> Relatorios
        {
            get
            {
                // The base getter returns a fresh list on each read, so this append does not build
                // up across calls to Relatorios.
                var lista = base.Relatorios;
                lista.AddRange(
                    new List<RelatorioGerencial>
                    {
                        RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.FarmaciaPopular.RetornarDescricao())
                    });
                return lista;
            }
        }
    }
}
