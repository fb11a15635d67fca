/*
 * Turns a bit-flag integer, set through the chainable SetarValor, into new constituent instances,
 * one for each matching entry of Constituidores.Lista.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.CalculosPrecoCusto;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto {
    public class ConstituidorFactory {
        private int valor;

        public virtual ConstituidorFactory SetarValor(int valor) {
            this.valor = valor;
            return this;
        }

        public virtual IEnumerable<IConstituidor> Criar() {
            return Constituidores.Lista
                .Where(a => (this.valor & a.Valor) > 0)
                .Select(constituidor => (IConstituidor)constituidor.Criar())
                .ToList();
        }
    }
}
