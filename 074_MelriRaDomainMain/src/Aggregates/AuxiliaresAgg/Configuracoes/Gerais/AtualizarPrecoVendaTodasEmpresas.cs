/*
 * Holds a yes/no setting on the Boleano base, labelled to update the sale price of every company
 * when the value changes.
 */
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class AtualizarPrecoVendaTodasEmpresas : Tipos.Boleano
    {
        public AtualizarPrecoVendaTodasEmpresas(bool valor) : base(valor, "Atualizar preço de venda de todas as empresas quando houver alteração no valor") { }

        public AtualizarPrecoVendaTodasEmpresas() { }
    }
}
