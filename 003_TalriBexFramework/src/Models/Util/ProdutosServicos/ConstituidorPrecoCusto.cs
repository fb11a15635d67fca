/*
 * Maps a single power-of-two cost-component value to its code and description.
 */
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Models.Util.ProdutosServicos
{
    public class ConstituidorBasePrecoCusto
    {
        public int Codigo { get; set; }

        public string Descricao { get; set; }

        public int Valor { get; set; }
    }

    public class ConstituidorPrecoCusto
    {
        /// <summary>
        /// Builds the seven-entry table on every call and returns the entry whose Valor equals
        /// valor, or null when none does. Only single values match: valor 2 gives Frete (Codigo 2),
        /// while a sum such as 3 (1 + 2) returns null.
        /// </summary>
        public static ConstituidorBasePrecoCusto ObjetoConstituidorPrecoDeCusto(int valor) => new List<ConstituidorBasePrecoCusto>()
            {
                new ConstituidorBasePrecoCusto() {Codigo = 1, Descricao = "Valor unitário da compra", Valor = 1},
                new ConstituidorBasePrecoCusto() {Codigo = 2, Descricao = "Frete", Valor = 2},
                new ConstituidorBasePrecoCusto() {Codigo = 3, Descricao = "Seguro", Valor = 4},
                new ConstituidorBasePrecoCusto() {Codigo = 4, Descricao = "Outras despesas", Valor = 8},
                new ConstituidorBasePrecoCusto() {Codigo = 5, Descricao = "IPI", Valor = 16},
                new ConstituidorBasePrecoCusto() {Codigo = 6, Descricao = "ICMS Substituição", Valor = 32},
                new ConstituidorBasePrecoCusto() {Codigo = 7, Descricao = "Imposto de importação", Valor = 64},
            }.FirstOrDefault(constituidor => constituidor.Valor == valor);
    }
}
