/*
 * Builds a vehicle set from a description, a main vehicle and its secondary vehicles, checking the
 * inputs before any property is assigned. The secondary sequence goes through ToListEmptyWhenNull
 * and has its null entries dropped first, so the checks and the stored list both see the filtered
 * list.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos
{
    public partial class Conjunto
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public Conjunto(string descricao, Veiculo veiculoPrincipal, IEnumerable<Veiculo> veiculosSecundarios)
        {
            //Relaciona veículos secundários, removendo os nulos.
            List<Veiculo> veiculos = veiculosSecundarios.ToListEmptyWhenNull()
                                                        .Where(v => !HelperObject.IsNull(v))
                                                        .ToList();

            //Validação
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(veiculoPrincipal, "Para salvar um conjunto, selecione um veículo principal e pelo menos um reboque.");
            AssertionConcern.AssertArgumentTrue(veiculos.Any(), "Para salvar um conjunto, selecione um veículo principal e pelo menos um reboque.");
            // Placed after the null check on the main vehicle because it reads its Placa. Matching
            // is by Placa, not by reference, so a different Veiculo instance with the same plate
            // is also rejected.
            AssertionConcern.AssertArgumentFalse(veiculos.Any(v => v.Placa == veiculoPrincipal.Placa), "Atenção: O veículo principal não pode ser adicionado como veículo secundário do mesmo conjunto.");

            //Seta as variáveis
            Descricao = descricao;
            VeiculoPrincipal = veiculoPrincipal;
            // Stores the filtered list built above, not the caller's sequence.
            VeiculosSecundarios = veiculos;
        }

        /// <summary>
        /// Construtor
        /// </summary>
        public Conjunto()
        {
        }
    }
}
