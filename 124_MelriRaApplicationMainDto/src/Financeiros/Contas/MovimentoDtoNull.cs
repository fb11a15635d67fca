/*
 * Provides an empty movement whose overridden properties always return fixed empty, zero or
 * minimum values.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.Contas
{
    /// <summary>
    /// Only getters are overridden, so assignments still reach the base setters but reads of these
    /// properties ignore them.
    /// </summary>
    public class MovimentoDtoNull : MovimentoDto
    {
        public override string Id => string.Empty;

        public override DateTime Data => DateTime.MinValue;

        public override string Historico => string.Empty;

        public override string Descricao => string.Empty;

        public override decimal Valor => decimal.Zero;

        public override bool Credito => true;

        public override string NomeEmpresa => string.Empty;

        public override string DescricaoConta => string.Empty;

        public override string Documento => string.Empty;
        public override decimal Saldo => decimal.Zero;
    }
}
