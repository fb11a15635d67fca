/*
 * One history entry, holding a situation, a timestamp, a user name and a note. Its fields start as
 * null, and DataHora starts at DateTime.MinValue.
 */
namespace MelriRa.Application.Main.Dto.Financeiros.Transferencias
{
    public class HistoricoDto
    {
        SituacaoDto situacao;
        string nomeUsuario;
        string observacao;

        #region Propriedades

        public SituacaoDto Situacao { get => situacao; set => situacao = value; }

        public System.DateTime DataHora { get; set; }

        public string NomeUsuario { get => nomeUsuario; set => nomeUsuario = value; }

        public string Observacao { get => observacao; set => observacao = value; }

        #endregion
    }
}
