/*
 * Lists the supported scale brands and models, and which models each brand offers. Modelos values
 * are shared across brands, so a brand factory given a model it does not list falls back to its
 * default reader; for example, Filizola given Udc returns FilizolaDefault. Elgin lists Sa110, yet
 * the Elgin factory returns ElginDefault for it as for any other model.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Balanca.Types
{
    public class BalancaTipo
    {
        public enum Marcas
        {
            [Descricao("Indefinida")] Indefinida = 0,
            [Descricao("Alnolor")] Alnolor = 1,
            [Descricao("Filizola")] Filizola = 2,
            [Descricao("Urano")] Urano = 3,
            [Descricao("Bematech")] Bematech = 4,
            [Descricao("Elgin")] Elgin = 5,
            [Descricao("Welmy")] Welmy = 6,
            [Descricao("Systel")] Systel = 7,
        }

        /// <summary>
        /// The brand factories' switches match on these values; Default reaches the fallback branch
        /// rather than a case of its own.
        /// </summary>
        public enum Modelos
        {
            [Descricao("Default")] Default = 0,

            [Descricao("Udc")] Udc = 1, //Urano
            [Descricao("Us")] Us = 2, //Urano
            [Descricao("Sa110")] Sa110 = 3, //Elgin
            [Descricao("Cs")] Cs = 4, //Filizola
        }

        public class MarcaBalanca
        {
            public MarcaBalanca(Marcas marca, IEnumerable<Modelos> modelos)
            {
                Balanca = marca;
                ListaModelo = modelos;
            }

            public Marcas Balanca { get; }
            public IEnumerable<Modelos> ListaModelo { get; }
        }

        /// <summary>
        /// Expression-bodied, so each access builds a new set with new entries. MarcaBalanca does
        /// not override equality, so the set compares entries by reference. Indefinida offers no
        /// models.
        /// </summary>
        public static IReadOnlyCollection<MarcaBalanca> MarcasBalancas =>
            new HashSet<MarcaBalanca>
            {
                new MarcaBalanca(Marcas.Indefinida, Enumerable.Empty<Modelos>()),
                new MarcaBalanca(Marcas.Alnolor, new List<Modelos>(){Modelos.Default}),
                new MarcaBalanca(Marcas.Filizola, new List<Modelos>(){Modelos.Default, Modelos.Cs}),
                new MarcaBalanca(Marcas.Urano, new List<Modelos>(){Modelos.Default, Modelos.Us, Modelos.Udc}),
                new MarcaBalanca(Marcas.Bematech, new List<Modelos>(){Modelos.Default}),
                new MarcaBalanca(Marcas.Elgin, new List<Modelos>(){Modelos.Default, Modelos.Sa110}),
                new MarcaBalanca(Marcas.Welmy, new List<Modelos>(){Modelos.Default}),
                new MarcaBalanca(Marcas.Systel, new List<Modelos>(){Modelos.Default}),
            };
    }
}
