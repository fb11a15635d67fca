/*
 * Links two OperacaoFiscalDto values, an origin and a destination, as one entity record. A
 * null-object subtype returns empty or default values for every member it overrides, including the
 * inherited EntityDto members.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;

namespace MelriRa.Application.Main.Dto.Cadastros.RelacoesCfopDevolucao
{
    [KnownType(typeof (RelacaoCfopDevolucaoDtoNull))]
    public class RelacaoCfopDevolucaoDto : EntityDto
    {
        #region Private properties

        /// <summary>
        /// Both fields start as OperacaoFiscalDtoNull instances, so the properties return null only
        /// if a caller assigns null.
        /// </summary>
        private OperacaoFiscalDto _cfopDevolucao = new OperacaoFiscalDtoNull();
        private OperacaoFiscalDto _cfopDevolvido = new OperacaoFiscalDtoNull();

        #endregion

        #region Public Properties

        /// <summary>
        /// Reads and writes _cfopDevolucao, while OperacaoFiscalDestino uses _cfopDevolvido; keep
        /// this pairing in mind when renaming or moving either field.
        /// </summary>
        public virtual OperacaoFiscalDto OperacaoFiscalOrigem
        {
            get { return _cfopDevolucao; }
            set { _cfopDevolucao = value; }
        }

        public virtual OperacaoFiscalDto OperacaoFiscalDestino
        {
            get { return _cfopDevolvido; }
            set { _cfopDevolvido = value; }
        }

        #endregion
    }

    public class RelacaoCfopDevolucaoDtoNull : RelacaoCfopDevolucaoDto
    {
        public override OperacaoFiscalDto OperacaoFiscalOrigem
        {
            // Builds a new null object on every read, so two reads never return the same
            // reference, and any value stored through the inherited setter is never returned.
            get { return new OperacaoFiscalDtoNull(); }
        }

        public override OperacaoFiscalDto OperacaoFiscalDestino
        {
            get { return new OperacaoFiscalDtoNull(); }
        }

        #region EntityDto

        public override string Id
        {
            get { return string.Empty; }
        }

        public override System.DateTime DataInclusao
        {
            // default(DateTime) equals DateTime.MinValue and default(TimeSpan) is zero, so a null
            // record shows no inclusion date and no version.
            get { return default(System.DateTime); }
        }

        public override System.TimeSpan Versao
        {
            get { return default(System.TimeSpan); }
        }

        public override bool Ativo
        {
            get { return default(bool); }
        }

        public override string ToText
        {
            get { return string.Empty; }
        }

        #endregion
    }
}
