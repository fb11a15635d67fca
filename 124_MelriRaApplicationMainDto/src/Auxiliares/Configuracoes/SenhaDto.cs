/*
 * Adds a single text value, Valor, to TipoDto, and SenhaDtoNull overrides Valor and Titulo so both
 * always read as empty strings, even after assignment.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    [KnownType(typeof(SenhaDtoNull))]
    public class SenhaDto : TipoDto
    {
        public virtual string Valor
        {
            get { return this.valor; }
            set
            {
                this.valor = value;
            }
        }

        /// <summary>
        /// Starts empty, so Valor reads null only if null is assigned.
        /// </summary>
        private string valor = String.Empty;
    }

    public class SenhaDtoNull : SenhaDto
    {
        public override string Valor
        {
            get { return string.Empty; }
        }

        public override string Titulo
        {
            get { return string.Empty; }
        }
    }
}
