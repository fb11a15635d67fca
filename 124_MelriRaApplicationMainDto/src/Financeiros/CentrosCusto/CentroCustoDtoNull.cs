/*
 * Fixed empty cost center where each overridden getter returns an empty string, false,
 * DateTime.MinValue or TimeSpan.Zero. Setters declared on the base are inherited, so values
 * assigned through them are not read back here.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.CentrosCusto
{
    public class CentroCustoDtoNull : CentroCustoDto
    {
        #region Propriedades

        public override string Id => string.Empty;

        public override bool Ativo => false;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override TimeSpan Versao => TimeSpan.Zero;

        public override string Descricao => string.Empty;

        public override string CodigoUnicoAntecessor => string.Empty;

        public override string CodigoUnico => string.Empty;

        public override string CodigoContabil => string.Empty;

        public override bool AlertarNaoPermitidoParcelaManual => false;

        public override bool IsUltimoNivel => false;

        #endregion
    }
}
