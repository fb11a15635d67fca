/*
 * Adds three DAV report entries (pedido, OS, orçamento) after the general report list from
 * PainelRelatorioGerencial.
 */
using Otus.Modulo.PontoDeVendas.Enums;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelRelatorioGerencialComercio : PainelRelatorioGerencial
    {
        public PainelRelatorioGerencialComercio(IEcfService ecfService, Seletor<IPainel> seletor) : base(ecfService, seletor)
        { }

        protected override List<RelatorioGerencial> Relatorios
        {
            get
            {
                // Appends to the list the base getter returns, so the base reports come first and
                // these three follow on every read.
                var listaRelatorios = base.Relatorios;

                // Each entry's description is the text HelperEnum.RetornarDescricao returns for
                // the enum value.
                listaRelatorios.AddRange(new List<RelatorioGerencial>
                {
                    RelatorioGerencial.Criar().ComDescricao(HelperEnum.RetornarDescricao(RelatoriosGerenciais.DavPedido)),
                    RelatorioGerencial.Criar().ComDescricao(HelperEnum.RetornarDescricao(RelatoriosGerenciais.DavOs)),
                    RelatorioGerencial.Criar().ComDescricao(HelperEnum.RetornarDescricao(RelatoriosGerenciais.DavOrcamento))
                });

                return listaRelatorios;
            }
        }
    }
}
