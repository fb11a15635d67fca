/*
 * Builds the type 50 record, which holds a standard and a complementary description together with
 * collections of records of types 51 to 55. It is assembled like the other records: Criar, then
 * Com calls that each set a value on the receiver and return a new copy made by Build. ObterLinha
 * writes only the two descriptions; the child collections are carried for the caller and are not
 * part of this line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro50 : IRegistro
    {
        private Registro50() { }
        /// <summary>
        /// The collection arguments are stored as the same references that were passed in. A
        /// Registro50 and every copy Build makes therefore share one underlying sequence, and
        /// changes to a list behind it show through all of them.
        /// </summary>
        private Registro50(string descricaopadronizada, string descricaocomplementar, IEnumerable<Registro51> registros51, IEnumerable<Registro52> registros52, IEnumerable<Registro53> registros53, IEnumerable<Registro54> registros54, IEnumerable<Registro55> registros55)
        {
            this.DescricaoPadronizada = descricaopadronizada;
            this.DescricaoComplementar = descricaocomplementar;
            this.Registros51 = registros51;
            this.Registros52 = registros52;
            this.Registros53 = registros53;
            this.Registros54 = registros54;
            this.Registros55 = registros55;
        }

        public string Tipo => "50";
        public string DescricaoPadronizada { get; protected set; }
        public string DescricaoComplementar { get; protected set; }
        /// <summary>
        /// These collections stay null until their Com method is called, since nothing else assigns
        /// them.
        /// </summary>
        public IEnumerable<Registro51> Registros51 { get; protected set; }
        public IEnumerable<Registro52> Registros52 { get; protected set; }
        public IEnumerable<Registro53> Registros53 { get; protected set; }
        public IEnumerable<Registro54> Registros54 { get; protected set; }
        public IEnumerable<Registro55> Registros55 { get; protected set; }
        public static Registro50 Criar() => new Registro50();
        protected Registro50 Build() => new Registro50(this.DescricaoPadronizada, this.DescricaoComplementar, this.Registros51, this.Registros52, this.Registros53, this.Registros54, this.Registros55);
        public Registro50 ComDescricaoPadronizada(string descricaopadronizada)
        {
            this.DescricaoPadronizada = descricaopadronizada;
            return this.Build();
        }
        public Registro50 ComDescricaoComplementar(string descricaocomplementar)
        {
            this.DescricaoComplementar = descricaocomplementar;
            return this.Build();
        }
        public Registro50 ComRegistros51(IEnumerable<Registro51> registros51)
        {
            this.Registros51 = registros51;
            return this.Build();
        }
        public Registro50 ComRegistros52(IEnumerable<Registro52> registros52)
        {
            this.Registros52 = registros52;
            return this.Build();
        }
        public Registro50 ComRegistros53(IEnumerable<Registro53> registros53)
        {
            this.Registros53 = registros53;
            return this.Build();
        }
        public Registro50 ComRegistros54(IEnumerable<Registro54> registros54)
        {
            this.Registros54 = registros54;
            return this.Build();
        }
        public Registro50 ComRegistros55(IEnumerable<Registro55> registros55)
        {
            this.Registros55 = registros55;
            return this.Build();
        }

        /// <summary>
        /// Counting the two characters of Tipo, the counts 70, 120 and 64 add up to 256. The last
        /// call formats an empty string and carries no data.
        /// </summary>
        public string ObterLinha() => string.Empty
            + Tipo
            + DescricaoPadronizada.FormatarAlfanumerico(70)
            + DescricaoComplementar.FormatarAlfanumerico(120)
            + "".FormatarAlfanumerico(64);

    }
}
