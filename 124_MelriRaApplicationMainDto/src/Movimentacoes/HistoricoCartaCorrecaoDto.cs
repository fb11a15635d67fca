/*
 * HistoricoCartaCorrecaoDto holds one history entry made of Situacao, DataHora, NomeUsuario and
 * Observacao. The three string properties throw ArgumentNullException when set to null, and they
 * throw InvalidOperationException when read while the backing field is still null.
 * HistoricoCartaCorrecaoDtoNull replaces all four getters with fixed empty values. It is
 * registered through KnownType for data-contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(HistoricoCartaCorrecaoDtoNull))]
    public class HistoricoCartaCorrecaoDto
    {
        /// <summary>
        /// These fields start out null, so reading Situacao, NomeUsuario or Observacao on a new
        /// instance throws until each one has been assigned.
        /// </summary>
        private string _situacao;
        private string _nomeUsuario;
        private string _observacao;

        public virtual string Situacao
        {
            get { return this._situacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoCartaCorrecaoDto::Situacao()' is null."); }
            set { this._situacao = value ?? throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoCartaCorrecaoDto::Situacao()' to null."); }
        }

        /// <summary>
        /// DataHora has no guard because DateTime is a value type; if it is never set it is
        /// default(DateTime), which equals the DateTime.MinValue that the null variant returns.
        /// </summary>
        public virtual DateTime DataHora { get; set; }

        public virtual string NomeUsuario
        {
            get { return this._nomeUsuario ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoCartaCorrecaoDto::NomeUsuario()' is null."); }
            set { this._nomeUsuario = value ?? throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoCartaCorrecaoDto::NomeUsuario()' to null."); }
        }

        public virtual string Observacao
        {
            get { return this._observacao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoCartaCorrecaoDto::Observacao()' is null."); }
            set { this._observacao = value ?? throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Movimentacoes.HistoricoCartaCorrecaoDto::Observacao()' to null."); }
        }
    }

    /// <summary>
    /// Setters are inherited and still validate and store values, yet every read returns
    /// string.Empty or DateTime.MinValue whatever was set.
    /// </summary>
    public class HistoricoCartaCorrecaoDtoNull : HistoricoCartaCorrecaoDto
    {
        public override string Situacao
        {
            get { return string.Empty; }
        }

        public override DateTime DataHora
        {
            get { return DateTime.MinValue; }
        }

        public override string NomeUsuario
        {
            get { return string.Empty; }
        }

        public override string Observacao
        {
            get { return string.Empty; }
        }
    }
}
