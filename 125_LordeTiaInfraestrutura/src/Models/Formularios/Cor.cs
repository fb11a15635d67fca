/*
 * Wraps one code string as an ICor; the code is set once in the constructor and cannot change.
 */
using LordeTia.Infraestrutura.Interfaces;

namespace LordeTia.Infraestrutura.Models.Formularios
{
    public class Cor : ICor
    {
        public string Codigo { get; }

        public Cor(string codigo)
        {
            Codigo = codigo;
        }
    }
}
