/*
 * Holds a sub-group id, active flag and description, all set only by the constructor.
 */
namespace TalriBex.ServicesSic.Objects.Produtos
{
	public class SubGrupo
	{
		public SubGrupo(int id, bool ativo, string descricao)
		{
			Id = id;
			Ativo = ativo;
			Descricao = descricao;
		}

		public int Id { get; }
		public bool Ativo { get; }
		public string Descricao { get; }
	}
}
