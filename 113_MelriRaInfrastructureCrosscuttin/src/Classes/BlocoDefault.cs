/*
 * Holds a block's opening 0000 record and closing 9999 record. Each property stays null until its
 * Criar method assigns a fresh default record, and calling Criar again replaces the earlier one.
 */
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes
{
    public class BlocoDefault : IBlocoDefault
    {
        public virtual IRegistro0000 Registro0000 { get; set; }
        public virtual void CriarRegistro0000()
        {
            Registro0000 = new Registro0000Default();
        }
        
        public virtual IRegistro9999 Registro9999 { get; set; }
        public virtual void CriarRegistro9999()
        {
            Registro9999 = new Registro9999Default();
        }
    }
}
