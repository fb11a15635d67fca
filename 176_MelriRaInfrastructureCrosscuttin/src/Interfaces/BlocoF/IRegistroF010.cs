using MelriRa.Infrastructure.Crosscutting.File;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoF
{
    /// <summary>
    /// One entry per CNPJ for a joint venture account (SCP). F100 other-operation lines and F550
    /// payroll-relief revenue lines attach to it, so each child belongs to exactly one CNPJ.
    /// </summary>
    public interface IRegistroF010 : IRegistro
    {
        /// <summary>
        /// CNPJ da Sociedade em Conta de Participação - SCP
        /// </summary>
        string CNPJ { get; set; }
        /// <summary>
        /// Lista de Registros F100.
        /// </summary>
        List<IRegistroF100> RegistroF100 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro F100
        /// </summary>
        /// <returns></returns>
        IRegistroF100 CriarRegistroF100();
        /// <summary>
        /// Adiciona uma nova instância de Registro F100 a lista de Registros F100
        /// </summary>
        /// <param name="registroF100"></param>
        void AdicionarRegistroF100(IRegistroF100 registroF100);
        /// <summary>
        /// Lista de Registros F550.
        /// </summary>
        List<IRegistroF550> RegistroF550 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro F550
        /// </summary>
        /// <returns></returns>
        IRegistroF550 CriarRegistroF550();
        /// <summary>
        /// Adiciona uma nova instância de Registro F550 a lista de Registros F550
        /// </summary>
        /// <param name="registroF550"></param>
        void AdicionarRegistroF550(IRegistroF550 registroF550);
    }
}
