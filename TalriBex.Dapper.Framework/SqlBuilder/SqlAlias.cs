namespace TalriBex.Dapper.Framework.SqlBuilder
{
    /// <summary>
    /// Names a table of a select by the alias it was joined under, the parameter name of the join
    /// lambda.
    /// </summary>
    public class SqlAlias
    {
        public SqlAlias(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }
}
