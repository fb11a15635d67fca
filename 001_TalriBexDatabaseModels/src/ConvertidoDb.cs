/*
 * Holds only a name, set through the constructor; it does not derive from BaseDb.
 */
namespace TalriBex.Database.Models
{
    public class ConvertidoDb
    {
       public ConvertidoDb() { }

       public ConvertidoDb(string nome) 
       {
           Nome = nome;
       }

       public string Nome { get; private set; }
    }
}
