/*
 * Person registration kinds with explicit values 0 to 17, each except the last carrying a
 * Portuguese Description; Nenhum is 0 and the default.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoCadastroDaPessoa
    {
        [Description("Nenhum")]
        Nenhum = 0,
        [Description("Todos")]
        Todos = 1,
        [Description("Cliente")]
        Cliente = 2,
        [Description("Fornecedor")]
        Fornecedor = 3,
        [Description("Usuário")]
        Usuario = 4,
        [Description("Vendedor")]
        Vendedor = 5,
        [Description("Técnico")]
        Tecnico = 6,
        [Description("Transportadora")]
        Transportadora = 7,
        [Description("Convênio")]
        Convenio = 8,
        [Description("Emitente")]
        Emitente = 9,
        [Description("Contabilista")]
        Contabilista = 10,
        [Description("Médico")]
        Medico = 11,
        [Description("Farmacêutico")]
        Farmaceutico = 12,
        [Description("Paciente")]
        Paciente = 13,
        [Description("Administradora Cartão")]
        AdministradoraCartao = 14,
        [Description("Entregador")]
        Entregador = 15,
        [Description("Frentista")]
        Frentista = 16,
        /// <summary>
        /// TipoMecanico, value 17, has no Description.
        /// </summary>
        TipoMecanico = 17
    }
}
