/*
 * Holds one child's age, built fluently. Criar gives an empty instance with AgeChild at 0.
 * ComAgeChild writes the age onto the current instance and then returns a fresh copy from Build,
 * so both the original and the returned object carry that age.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    public class AgeChildren
    {
       
        /// <summary>
        /// Construtor 
        /// </summary>
        private AgeChildren()
        {
        }

        private AgeChildren(int ageChild)
        {
            AgeChild = ageChild;
        }

        public virtual int AgeChild { get; set; }
               


         protected virtual AgeChildren Build()
        {
            return new AgeChildren(AgeChild);
        }


        /// <summary>
        /// Método utilizado para a criação de um objeto AgeChildren.
        /// </summary>
        public static AgeChildren Criar()
        {
            return new AgeChildren();
        }

        public virtual AgeChildren ComAgeChild(int ageChild)
        {
            AgeChild = ageChild;
            return Build();
        }
        
        
    }
}
