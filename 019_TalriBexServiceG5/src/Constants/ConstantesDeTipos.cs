/*
 * Person-type codes as single-bit flags, so one int can hold several types at once; for example
 * TipoCliente | TipoVendedor = 1 + 128 = 129.
 */
namespace TalriBex.ServiceG5.Constants
{
    public static class ConstantesDeTipos
    {
        /// <summary>
        /// Uses bit 16 (65536) rather than zero, so "none" is its own flag, distinct from
        /// TipoTodos.
        /// </summary>
        public const int TipoNenhum = 1 << 16;
        public const int TipoCliente = 1 << 0;
        public const int TipoFornecedor = 1 << 1;
        public const int TipoUsuario = 1 << 2;
        public const int TipoTransportadora = 1 << 3;
        public const int TipoConvenio = 1 << 4;
        public const int TipoEmitente = 1 << 5;
        public const int TipoContabilista = 1 << 6;
        public const int TipoVendedor = 1 << 7;
        public const int TipoTecnico = 1 << 8;
        public const int TipoMedico = 1 << 9;
        public const int TipoFarmaceutico = 1 << 10;
        public const int TipoColaborador = 1 << 11;
        public const int TipoPaciente = 1 << 12;
        public const int TipoAdministradoraCartao = 1 << 13;
        public const int TipoEntregador = 1 << 14;
        /// <summary>
        /// Zero sets no bit, so a bitwise AND with it always yields zero; testing for it needs
        /// equality instead.
        /// </summary>
        public const int TipoTodos = 0;
        public const int TipoFrentista = 1 << 15;
    }
}
