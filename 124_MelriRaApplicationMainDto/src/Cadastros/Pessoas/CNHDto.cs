/*
 * Holds a driver's licence record (issue and expiry dates, issuing body, category, series, state
 * and number) with defaults that avoid nulls: strings start empty, dates start at
 * DateTime.MinValue and the state starts as a UFDtoNull.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    /// <summary>
    /// Guarda informações da Carteira de Habilitacao Nacional
    /// </summary>
    [KnownType(typeof(CNHDtoNull))]
    public class CNHDto
    {
        /// <summary>
        /// DateTime.MinValue marks a date not yet filled in; DataValidade uses the same default.
        /// </summary>
        public virtual DateTime DataExpedicao { get; set; } = DateTime.MinValue;

        private string orgaoEmissor = string.Empty;
        public virtual string OrgaoEmissor
        {
            get { return orgaoEmissor; }
            set { orgaoEmissor = value; }
        }

        public virtual DateTime DataValidade { get; set; } = DateTime.MinValue;

        private string categoria = string.Empty;
        public virtual string Categoria
        {
            get { return categoria; }
            set { categoria = value; }
        }

        private string serie = string.Empty;
        public virtual string Serie
        {
            get { return serie; }
            set { serie = value; }
        }

        /// <summary>
        /// Starts as a UFDtoNull instead of null, so reading Uf before any assignment still yields
        /// an object.
        /// </summary>
        private UFDto uf = new UFDtoNull();
        public virtual UFDto Uf
        {
            get { return uf; }
            set { uf = value; }
        }

        private string numero = string.Empty;
        public virtual string Numero
        {
            get { return numero; }
            set { numero = value; }
        }
    }
}
