/*
 * A situation given as a numeric code with a description and a colour. Both strings start empty,
 * and Codigo starts at zero.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.Transferencias
{
    public class SituacaoDto
    {
        string descricao = string.Empty;
        string cor = string.Empty;

        #region Propriedades

        public int Codigo { get; set; }

        public string Descricao { get => descricao; set => descricao = value; }

        public string Cor { get => cor; set => cor = value; }

        #endregion
    }
}
