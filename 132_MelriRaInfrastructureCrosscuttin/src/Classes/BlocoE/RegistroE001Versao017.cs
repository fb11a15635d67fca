/*
 * Extends E001 with lists of E116 and E250 registers, whose factories return the Versao017 types
 * with the extra NUM_PROC field in their Layout.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE001Versao017: RegistroE001Default
    {
        /// <summary>
        /// Runs after the base constructor, so all five lists start empty.
        /// </summary>
        public RegistroE001Versao017()
        {
            RegistroE116 = new List<IRegistroE116>();
            RegistroE250 = new List<IRegistroE250>();
        }

        public List<IRegistroE116> RegistroE116 { get; set; }

        /// <summary>
        /// Creates an E116 without attaching it; call AdicionarRegistroE116 to store it in this
        /// list.
        /// </summary>
        public IRegistroE116 CriarRegistroE116()
        {
            return new RegistroE116Versao017();
        }

        public void AdicionarRegistroE116(IRegistroE116 registroE116)
        {
            RegistroE116.Add(registroE116);
        }

        public List<IRegistroE250> RegistroE250 { get; set; }

        public IRegistroE250 CriarRegistroE250()
        {
            return new RegistroE250Versao017();
        }

        public void AdicionarRegistroE250(IRegistroE250 registroE250)
        {
            RegistroE250.Add(registroE250);
        }
    }
}
