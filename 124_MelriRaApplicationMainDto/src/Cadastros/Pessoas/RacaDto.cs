/*
 * Defines a coded DTO with a never-null description and a null-object subclass reporting 0 and an
 * empty string.
 */
using NullGuard;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof(RacaDtoNull))]
    public class RacaDto
    {
        private string descricao = string.Empty;

        /// <summary>
        /// No validation, so it defaults to 0, as in the null subclass.
        /// </summary>
        public virtual int Codigo { get; set; }

        public virtual string Descricao
        {
            get { return this.descricao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this.descricao = value;
            }
        }

    }

    /// <summary>
    /// Overrides only the getters, so the base setters still run, but reads ignore whatever they
    /// stored.
    /// </summary>
    public class RacaDtoNull : RacaDto
    {
        public override int Codigo
        {
            get
            {
                return 0;
            }
        }

        public override string Descricao
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
