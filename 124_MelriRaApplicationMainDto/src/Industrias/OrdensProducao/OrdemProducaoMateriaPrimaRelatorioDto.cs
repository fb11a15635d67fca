/*
 * Holds one raw material line of a stage report: its description, which defaults to empty and
 * rejects null, plus planned and used quantities.
 */
using NullGuard;
using System;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao
{
    [NullGuard(ValidationFlags.AllPublic)]
    public class OrdemProducaoMateriaPrimaRelatorioDto
    {
        private String descricao = String.Empty;

        public String Descricao
        {
            get { return this.descricao; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoMateriaPrimaRelatorioDto::Descricao()' to null.");
                this.descricao = value;
            }
        }

        /// <summary>
        /// The two quantities are independent decimals that default to 0. Nothing here compares
        /// them or computes their difference.
        /// </summary>
        public decimal QuantidadePrevista { get; set; }

        public decimal QuantidadeUtilizada { get; set; }
    }
}
