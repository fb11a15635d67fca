using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs
{
    /// <summary>
    /// The states of Brazil with their IBGE codes.
    /// </summary>
    public class UFValueObjectRepository
    {
        public IEnumerable<UF> Dados { get; } = new List<UF>
        {
            new UF("RO", 11), new UF("AC", 12), new UF("AM", 13), new UF("RR", 14), new UF("PA", 15),
            new UF("AP", 16), new UF("TO", 17), new UF("MA", 21), new UF("PI", 22), new UF("CE", 23),
            new UF("RN", 24), new UF("PB", 25), new UF("PE", 26), new UF("AL", 27), new UF("SE", 28),
            new UF("BA", 29), new UF("MG", 31), new UF("ES", 32), new UF("RJ", 33), new UF("SP", 35),
            new UF("PR", 41), new UF("SC", 42), new UF("RS", 43), new UF("MS", 50), new UF("MT", 51),
            new UF("GO", 52), new UF("DF", 53)
        };
    }
}
