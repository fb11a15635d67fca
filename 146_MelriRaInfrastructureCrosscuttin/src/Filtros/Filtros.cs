/*
 * Numeric filter codes plus a lookup that maps a code to its registered Filtro instance, returning
 * null for any code that has none.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Filtros
{
    public static class Filtros
    {
        public const int Marca = 1;
        public const int Promocao = 2;
        public const int SubGrupo = 3;
        public const int TributacaoFederal = 4;
        public const int TributacaoEstadual = 5;
        public const int TributacaoMunicipal = 6;
        public const int ProdutoServico = 7;
        public const int Pessoa = 8;
        public const int MovimentacaoEntrada = 9;
        public const int MovimentacaoSaida = 10;
        public const int Municipio = 11;
        public const int Produto = 12;

        /// <summary>
        /// Only codes 1 to 7 are registered, so ObterPorCodigo(9) returns null even though
        /// MovimentacaoEntrada uses code 9. Every caller receives these same shared instances.
        /// </summary>
        private static readonly IReadOnlyCollection<Filtro> _dados = new HashSet<Filtro>
        {
            new Marca(),
            new Promocao(),
            new SubGrupo(),
            new TributacaoFederal(),
            new TributacaoEstadual(),
            new TributacaoMunicipal(),
            new ProdutoServico(),
        };

        public static Filtro ObterPorCodigo(int codigo)
        {
            return _dados.FirstOrDefault(i => i.Codigo == codigo);
        }
    }
}
