using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    /// <summary>
    /// Wrapper holding a sequence of Addon; the sequence is passed by reference, not copied, into
    /// each new instance.
    /// </summary>
    public class Addons
 {
     /// <summary>
     /// Construtor
     /// </summary>
     private Addons()
     {
     }

     private Addons(IEnumerable<Addon> addon)
     {
         Addon = addon;
     }

     public virtual IEnumerable<Addon> Addon { get; set; }

     protected virtual Addons Build()
     {
         return new Addons(Addon);
     }

     /// <summary>
     /// Método utilizado para a criação de um objeto Addons.
     /// </summary>
     public static Addons Criar()
     {
         return new Addons();
     }

     /// <summary>
     /// A null sequence is stored as is; readers must handle a null Addon.
     /// </summary>
     public virtual Addons ComAddon(IEnumerable<Addon> addon)
     {
         Addon = addon;
         return Build();
     }
 }
}
