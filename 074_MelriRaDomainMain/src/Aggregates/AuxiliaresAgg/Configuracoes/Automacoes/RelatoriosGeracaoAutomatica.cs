/*
 * Lista setting naming the reports to generate automatically. It accepts any non-generic
 * IEnumerable as initial items, or none at all.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Collections;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;

public class RelatoriosGeracaoAutomatica : Lista
{
    public RelatoriosGeracaoAutomatica(IEnumerable valor) : base(valor, "Relatórios para gerar automaticamente") { }

    public RelatoriosGeracaoAutomatica() : base("Relatórios para gerar automaticamente") { }
}
