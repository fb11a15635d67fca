/*
 * Supplies a closing record whose reads yield neutral values: each total overridden here returns
 * zero, the closing time returns DateTime.MinValue, the note returns an empty string and the stock
 * list returns an empty sequence. TurnoDto uses it as the default for its Fechamento and
 * Conferencia, so callers can read totals and dates without checking for null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace MelriRa.Application.Main.Dto.Auxiliares.Turnos
{
    public class FechamentoDtoNull : FechamentoDto
    {
        public override decimal TotalCarteirasDigitais => decimal.Zero;
        public override decimal TotalValePresente => decimal.Zero;
        public override decimal TotalEspecie => decimal.Zero;
        public override decimal TotalCheque => decimal.Zero;
        public override decimal TotalCartao => decimal.Zero;
        public override decimal TotalVale => decimal.Zero;
        public override decimal TotalDepositoBancario => decimal.Zero;
        public override decimal TotalTed => decimal.Zero;
        public override decimal TotalDoc => decimal.Zero;
        public override decimal TotalOutrasEspecies => decimal.Zero;
        public override decimal Total => decimal.Zero;
        public override decimal TotalCreditoLoja => decimal.Zero;
        public override decimal TotalPrazo => decimal.Zero;
        public override DateTime DataHoraFechamento => DateTime.MinValue;
        public override string Observacao => string.Empty;
        /// <summary>
        /// An empty sequence of the Null subtype is returned as the base element type through
        /// IEnumerable covariance.
        /// </summary>
        public override IEnumerable<EstoqueFechamentoDto> EstoquesFechamento => Enumerable.Empty<EstoqueFechamentoDtoNull>();
    }
}
