/*
 * Wraps the list of fiscal files to generate automatically as a Lista setting. Both constructors
 * pass the same fixed label, and one also passes the initial items.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using System.Collections;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Automacoes;

public class ArquivosFiscaisGeracaoAutomatica : Lista
{
    public ArquivosFiscaisGeracaoAutomatica(IEnumerable valor) : base(valor, "Arquivos fiscais para gerar automaticamente") { }

    public ArquivosFiscaisGeracaoAutomatica() : base("Arquivos fiscais para gerar automaticamente") { }
}
