using System;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    /// <summary>
    /// Enumerador das carteiras do banco Cresol
    /// </summary>
    public enum EnumCarteirasCresol
    {
        /// <summary>
        /// Written 09, this is decimal nine; C# has no octal literals.
        /// </summary>
        [Attribute.Descricao("Cobrança com registro")]
        CobrancaComRegistro = 09
    }
}
