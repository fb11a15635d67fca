/*
 * Declares record C010, which identifies one establishment by CNPJ and its apuração indicator and
 * owns that establishment's child documents in Bloco C. The six child types, C100, C380, C395,
 * C400, C500 and C860, each come as a triple: a settable list, a factory returning a new child,
 * and a method taking a child to add.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.File;
using System; using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC
{
    /// <summary>
    /// Registro C010: Identificação do estabelecimento
    /// </summary>
    public interface IRegistroC010 : IRegistro
    {
        /// <summary>
        /// 02 - CNPJ C 14 - N CNPJ do estabelecimento.
        /// </summary>
        string CNPJ { get; set; }

        /// <summary>
        /// 03 - IND_ESCRI C 1 - N Indicador da apuração das Contribuições e créditos (Tabela 4.3.1)
        /// </summary>
        IndicadorDaApuracaoDasContribuicoesECreditos IND_ESCRI { get; set; }

        /// <summary>
        /// Being settable, the list can be replaced wholesale, bypassing AdicionarRegistroC100.
        /// </summary>
        List<IRegistroC100> RegistroC100 { get; set; }

        /// <summary>
        /// Returns the created child; whether it is also added to RegistroC100 is left to the
        /// implementation.
        /// </summary>
        IRegistroC100 CriarRegistroC100();
        
        void AdicionarRegistroC100(IRegistroC100 registroC100);

        List<IRegistroC380> RegistroC380{ get; set; }
        
        IRegistroC380 CriarRegistroC380();
        
        void AdicionarRegistroC380(IRegistroC380 registroC380);

        List<IRegistroC395> RegistroC395 { get; set; }
        
        IRegistroC395 CriarRegistroC395();
        
        void AdicionarRegistroC395(IRegistroC395 registroC395);

        List<IRegistroC400> RegistroC400 { get; set; }
        
        IRegistroC400 CriarRegistroC400();
        
        void AdicionarRegistroC400(IRegistroC400 registroC400);

        List<IRegistroC500> RegistroC500 { get; set; }
        
        IRegistroC500 CriarRegistroC500();
        
        void AdicionarRegistroC500(IRegistroC500 registroC500);

        List<IRegistroC860> RegistroC860 { get; set; }
        
        IRegistroC860 CriarRegistroC860();

        void AdicionarRegistroC860(IRegistroC860 registroC860);
    }
}
