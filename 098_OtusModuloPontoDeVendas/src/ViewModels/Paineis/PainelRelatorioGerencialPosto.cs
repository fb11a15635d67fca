/*
 * Fuel-station variant of the managerial-report panel. It keeps the base load and register flow
 * and appends ten station-specific reports, such as AfericaoBico and PerdaComunicacao, to the
 * predefined catalogue. Pending reports are filtered in list order, so these are registered after
 * any pending base reports.
 */
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelRelatorioGerencialPosto : PainelRelatorioGerencial
    {
        public PainelRelatorioGerencialPosto(IEcfService ecfService, Seletor<IPainel> seletor) : base(ecfService, seletor)
        {
        }

        protected override List<RelatorioGerencial> Relatorios
        {
            get
            {
                // base.Relatorios creates a new list on each read, so appending here does not
                // mutate a shared catalogue.
                var lista = base.Relatorios;

                // Each added description goes through the same prefix test in the base Load. A
                // station report is treated as registered if any ECF description is a
                // case-insensitive prefix of its name.
                lista.AddRange(new List<RelatorioGerencial>
                {
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.AfericaoBico.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.PerdaComunicacao.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.RetonoComunicacao.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.SemComunicacao.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.AbastecimentoPendente.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.ControleEncerrante.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.PerdaCombustivel.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.EstoqueFisicoCombustivel.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.DescontinuacaoEncerrante.RetornarDescricao()),
                    RelatorioGerencial.Criar().ComDescricao(Enums.RelatoriosGerenciais.CancelamentoAbastecimento.RetornarDescricao())
                });

                return lista;
            }
        }
    }
}
