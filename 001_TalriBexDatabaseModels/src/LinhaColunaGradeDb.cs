namespace TalriBex.Database.Models
{
    /// <summary>
    /// Adds a single LinhaColuna text to the BaseDb keys; only the full constructor can set it,
    /// because its setter is private.
    /// </summary>
    public class LinhaColunaGradeDb : BaseDb
    {
        public LinhaColunaGradeDb()
        {
        }

        public LinhaColunaGradeDb(string objectId, int identificador, string linhaColuna) : base(objectId, identificador)
        {
            LinhaColuna = linhaColuna;
        }

        public string LinhaColuna { get; private set; }
    }
}
