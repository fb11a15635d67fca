using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM
{
    /// <summary>
    /// Opening record of block M and owner of its calculation lists. The M200, M210 and M220 lists
    /// and the M400 list carry the PIS side. The M600, M610 and M620 lists and the M800 list carry
    /// the COFINS side. IND_MOV is read-only, so the implementing class has to work it out, and it
    /// has to stay consistent with whether these lists hold entries. Every list is a plain mutable
    /// List exposed with a setter. A caller can replace a list or add to it directly, without going
    /// through the Adicionar methods. Each Criar method only builds a new instance; it is the
    /// Adicionar call that attaches it.
    /// </summary>
    public interface IRegistroM001 : IRegistro
    {
        /// <summary>
        /// Indicador de movimento:0- Bloco com dados informados;1- Bloco sem dados informados
        /// </summary>
        IndicadorDeMovimento IND_MOV { get; }
        /// <summary>
        /// Lista de Registros M200.
        /// </summary>
        List<IRegistroM200> RegistroM200 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M200
        /// </summary>
        /// <returns></returns>
        IRegistroM200 CriarRegistroM200();
        /// <summary>
        /// Adiciona uma nova instância de Registro M200 a lista de Registros M200
        /// </summary>
        /// <param name="registroM200"></param>
        void AdicionarRegistroM200(IRegistroM200 registroM200);
        /// <summary>
        /// Lista de Registros M210.
        /// </summary>
        List<IRegistroM210> RegistroM210 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M210
        /// </summary>
        /// <returns></returns>
        IRegistroM210 CriarRegistroM210();
        /// <summary>
        /// Adiciona uma nova instância de Registro M210 a lista de Registros M210
        /// </summary>
        /// <param name="registroM210"></param>
        void AdicionarRegistroM210(IRegistroM210 registroM210);
        /// <summary>
        /// Lista de Registros M220.
        /// </summary>
        List<IRegistroM220> RegistroM220 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M220
        /// </summary>
        /// <returns></returns>
        IRegistroM220 CriarRegistroM220();
        /// <summary>
        /// Adiciona uma nova instância de Registro M220 a lista de Registros M220
        /// </summary>
        /// <param name="registroM220"></param>
        void AdicionarRegistroM220(IRegistroM220 registroM220);
        /// <summary>
        /// Lista de Registros M400.
        /// </summary>
        List<IRegistroM400> RegistroM400 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M400
        /// </summary>
        /// <returns></returns>
        IRegistroM400 CriarRegistroM400();
        /// <summary>
        /// Adiciona uma nova instância de Registro M400 a lista de Registros M400
        /// </summary>
        /// <param name="registroM400"></param>
        void AdicionarRegistroM400(IRegistroM400 registroM400);
        /// <summary>
        /// Lista de Registros M600.
        /// </summary>
        List<IRegistroM600> RegistroM600 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M600
        /// </summary>
        /// <returns></returns>
        IRegistroM600 CriarRegistroM600();
        /// <summary>
        /// Adiciona uma nova instância de Registro M600 a lista de Registros M600
        /// </summary>
        /// <param name="registroM600"></param>
        void AdicionarRegistroM600(IRegistroM600 registroM600);
        /// <summary>
        /// Lista de Registros M610.
        /// </summary>
        List<IRegistroM610> RegistroM610 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M610
        /// </summary>
        /// <returns></returns>
        IRegistroM610 CriarRegistroM610();
        /// <summary>
        /// Adiciona uma nova instância de Registro M610 a lista de Registros M610
        /// </summary>
        /// <param name="registroM610"></param>
        void AdicionarRegistroM610(IRegistroM610 registroM610);
        /// <summary>
        /// Lista de Registros M620.
        /// </summary>
        List<IRegistroM620> RegistroM620 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M620
        /// </summary>
        /// <returns></returns>
        IRegistroM620 CriarRegistroM620();
        /// <summary>
        /// Adiciona uma nova instância de Registro M620 a lista de Registros M620
        /// </summary>
        /// <param name="registroM620"></param>
        void AdicionarRegistroM620(IRegistroM620 registroM620);
        /// <summary>
        /// Lista de Registros M800.
        /// </summary>
        List<IRegistroM800> RegistroM800 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro M800
        /// </summary>
        /// <returns></returns>
        IRegistroM800 CriarRegistroM800();
        /// <summary>
        /// Adiciona uma nova instância de Registro M800 a lista de Registros M800
        /// </summary>
        /// <param name="registroM800"></param>
        void AdicionarRegistroM800(IRegistroM800 registroM800);
    }
}
