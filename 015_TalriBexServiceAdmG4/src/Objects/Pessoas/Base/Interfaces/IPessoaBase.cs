/*
 * Core read-only fields of a person record: code, active flag, settlement day, names, comment and
 * birth date.
 */
using System;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces
{
    public interface IPessoaBase
    {
        string Codigo { get; }
        bool Ativo { get; }
        int Dia_De_Acerto { get; }
        string Nome { get; }
        string Nome_Fantasia { get; }
        string Comentario { get; }
        DateTime Data_Nasc { get; }
    }
}
