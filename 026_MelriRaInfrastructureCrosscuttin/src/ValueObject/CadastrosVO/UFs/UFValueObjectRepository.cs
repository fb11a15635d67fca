using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs
{
    /// <summary>
    /// The states of Brazil with their IBGE codes and names, and EX for abroad.
    /// </summary>
    public class UFValueObjectRepository : ValueObjectRepository<UF>
    {
        public override IReadOnlyCollection<UF> Dados => new List<UF>
        {
            new UF("RO", 11, "Rondônia"),
            new UF("AC", 12, "Acre"),
            new UF("AM", 13, "Amazonas"),
            new UF("RR", 14, "Roraima"),
            new UF("PA", 15, "Pará"),
            new UF("AP", 16, "Amapá"),
            new UF("TO", 17, "Tocantins"),
            new UF("MA", 21, "Maranhão"),
            new UF("PI", 22, "Piauí"),
            new UF("CE", 23, "Ceará"),
            new UF("RN", 24, "Rio Grande do Norte"),
            new UF("PB", 25, "Paraíba"),
            new UF("PE", 26, "Pernambuco"),
            new UF("AL", 27, "Alagoas"),
            new UF("SE", 28, "Sergipe"),
            new UF("BA", 29, "Bahia"),
            new UF("MG", 31, "Minas Gerais"),
            new UF("ES", 32, "Espírito Santo"),
            new UF("RJ", 33, "Rio de Janeiro"),
            new UF("SP", 35, "São Paulo"),
            new UF("PR", 41, "Paraná"),
            new UF("SC", 42, "Santa Catarina"),
            new UF("RS", 43, "Rio Grande do Sul"),
            new UF("MS", 50, "Mato Grosso do Sul"),
            new UF("MT", 51, "Mato Grosso"),
            new UF("GO", 52, "Goiás"),
            new UF("DF", 53, "Distrito Federal"),
            new UF("EX", 99, "Exterior")
        };

        /// <summary>
        /// The state with the abbreviation, in any case; null when none has it.
        /// </summary>
        public UF ObterPorSigla(string sigla) => Dados.FirstOrDefault(x => string.Equals(x.Sigla, (sigla ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// The IBGE code of the state with the abbreviation; 0 when none has it.
        /// </summary>
        public int ObterCodigoIbgePorSigla(string sigla) => ObterPorSigla(sigla)?.CodigoIbge ?? 0;
    }
}
