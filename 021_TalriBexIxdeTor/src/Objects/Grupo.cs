namespace TalriBex.IxdeTor.Objects
{
    /// <summary>
    /// Product group record with only a key and a name.
    /// </summary>
    public class Grupo
    {
        public string Registro { get; set; }
        public string Nome { get; set; }

        public Grupo()
        {
        }
    }
}
