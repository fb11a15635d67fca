/*
 * Records one change in a stay as a plain data object: who made it and when, the room situation
 * before and after, a note, a title, and flags for a new stay and for check-out.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens
{
    using Infrastructure.Crosscutting.Model.Hospedagens;

    using System;

    public class HistoricoHospedagem
    {
        /// <summary>
        /// The new situation is typed as SituacaoQuarto while the old one is a plain string. The
        /// cleaning user comes before the new situation in this parameter list.
        /// </summary>
        public HistoricoHospedagem(bool novaHospedagem, DateTime dataAlteracao, string usuario, string usuarioFaraLimpeza,
            SituacaoQuarto situacaoSituacaoNova, string situacaAntiga, string observacao, string titulo,bool isCheckOut)
        {
            NovaHospedagem = novaHospedagem;
            DataAlteracao = dataAlteracao;
            Usuario = usuario;
            UsuarioFaraLimpeza = usuarioFaraLimpeza;
            SituacaoNova = situacaoSituacaoNova;
            SituacaoAntiga = situacaAntiga;
            Observacao = observacao;
            Titulo = titulo;
            IsCheckOut = isCheckOut;
        }

        public virtual bool NovaHospedagem { get; set; }
        public virtual DateTime DataAlteracao { get; set; }
        public virtual string Usuario { get; set; }
        public virtual SituacaoQuarto SituacaoNova { get; set; }
        public virtual string UsuarioFaraLimpeza { get; set; }
        public virtual string SituacaoAntiga { get; set; }
        public virtual string Observacao { get; set; }
        public virtual string Titulo { get; set; }
        public virtual bool IsCheckOut { get; set; }

        /// <summary>
        /// Leaves every property at its default, so an instance can be filled through the public
        /// setters.
        /// </summary>
        public HistoricoHospedagem()
        { }
    }
}
