/*
 * Defines a coded option DTO with a never-null description, plus a null-object subclass that reads
 * as code 0 and empty text.
 */
using NullGuard;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof(OpcoesDeficienciaDtoNull))]
    public class OpcoesDeficienciaDto
    {
        private string descricao = string.Empty;
        
        /// <summary>
        /// Unguarded int, so it defaults to 0, which matches what the null subclass returns.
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
    /// Getter-only overrides; assigned values reach the base fields but reads stay 0 and empty.
    /// </summary>
    public class OpcoesDeficienciaDtoNull : OpcoesDeficienciaDto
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
