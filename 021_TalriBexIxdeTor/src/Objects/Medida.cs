namespace TalriBex.IxdeTor.Objects
{
    /// <summary>
    /// Unit of measure, with a short code and a description.
    /// </summary>
    public class Medida
    {
        public string Registro { get; set; }
        public string Sigla { get; set; }
        public string Descricao { get; set; }

        public Medida()
        {
        }
    }
}
