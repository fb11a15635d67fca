using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoF
{
    /// <summary>
    /// Opening record of block F. IND_MOV is read-only here, so the implementing class has to work
    /// it out. That way the indicator cannot disagree with whether the F010 list has entries.
    /// </summary>
    public interface IRegistroF001 : IRegistro
    {
        /// <summary>
        /// Indicador de movimento:0- Bloco com dados informados;1- Bloco sem dados informados
        /// </summary>
        IndicadorDeMovimento IND_MOV { get; }
        /// <summary>
        /// Lista de Registros F010.
        /// </summary>
        List<IRegistroF010> RegistroF010 { get; set; }
        /// <summary>
        /// Cria uma nova instância de Registro F010
        /// </summary>
        /// <returns></returns>
        IRegistroF010 CriarRegistroF010();
        /// <summary>
        /// Adiciona uma nova instância de Registro F010 a lista de Registros F010
        /// </summary>
        /// <param name="registroF010"></param>
        void AdicionarRegistroF010(IRegistroF010 registroF010);
    }
}
