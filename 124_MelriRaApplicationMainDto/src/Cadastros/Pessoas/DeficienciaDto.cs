/*
 * Defines a coded DTO whose description is never null, plus a null-object subclass returning 0 and
 * an empty description.
 */
using NullGuard;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof(DeficienciaDtoNull))]
    public class DeficienciaDto
    {
        private string descricao = string.Empty;

        /// <summary>
        /// Codigo has no guard and defaults to 0, the same value the null subclass reports.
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
    /// Overrides only getters, so values set on it are stored by the base setters but never read
    /// back.
    /// </summary>
    public class DeficienciaDtoNull : DeficienciaDto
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
