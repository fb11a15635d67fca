/*
 * Pins ModeloDocumentoFiscalDto to zero and empty strings, so the inherited ToText yields " - ".
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class ModeloDocumentoFiscalDtoNull : ModeloDocumentoFiscalDto
    {
        /// <summary>
        /// Only the getter is overridden, so setting Codigo writes the base auto-property's backing
        /// field while reads still return 0.
        /// </summary>
        public override int Codigo => 0;

        public override string Descricao => string.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ModeloDocumentoFiscalDtoNull::Descricao()' is null.");

        public override string Modelo => string.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.ModeloDocumentoFiscalDtoNull::Modelo()' is null.");
    }
}
