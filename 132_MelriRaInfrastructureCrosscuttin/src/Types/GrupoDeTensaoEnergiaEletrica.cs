namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Grupos de tensão de energia elétrica, definidos pela ANEEL
    /// </summary>
    public enum GrupoDeTensaoEnergiaEletrica
    {
        /// <summary>
        /// Explicit values run from 1 to 14 in order, so inserting a member must not shift existing
        /// numbers.
        /// </summary>
        A1 = 1,
        A2 = 2,
        A3 = 3,
        A3a = 4,
        A4 = 5,
        AS = 6,
        /// <summary>
        /// A digit member name cannot start with a digit, so names carry a letter prefix.
        /// </summary>
        B107 = 7,
        B108 = 8,
        B209 = 9,
        B2Rural =10,
        B2Irrigacao =11,
        B3 = 12,
        B4a = 13,
        B4b = 14
    }
}
