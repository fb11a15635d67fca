/*
 * Holds a brand's id and description; after construction only derived classes can change them.
 */
namespace TalriBex.ServicesSic.Objects.Produtos
{
	public class Marca
	{
		public Marca(int id, string descricao)
		{
			Id = id;
			Descricao = descricao;
		}

		public int Id { get; protected set; }
		public string Descricao { get; protected set; }
	}
}
