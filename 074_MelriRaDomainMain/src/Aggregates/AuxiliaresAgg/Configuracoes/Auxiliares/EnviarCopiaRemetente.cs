/*
 * Wraps the yes/no setting for sending a copy to the sender, handing the value and a fixed
 * description to the Boleano base.
 */
using System.Security.Cryptography;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class EnviarCopiaRemetente : Boleano
    {
        public EnviarCopiaRemetente(bool valor)
            : base(valor, "Enviar cópia para o remetente")
        {
        }
        /// <summary>
        /// Runs only the base's parameterless constructor, so this class sets no value or
        /// description here.
        /// </summary>
        public EnviarCopiaRemetente()
        {
        }
    }
}
