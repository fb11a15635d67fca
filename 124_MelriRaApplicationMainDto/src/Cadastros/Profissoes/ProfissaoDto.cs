/*
 * Carries a profession's description on top of the base entity data, with a setter that refuses
 * null and a getter that throws if the backing field is null. ProfissaoDtoNull stands in for a
 * missing profession by returning an empty string, false, DateTime.MinValue or TimeSpan.Zero for
 * its own and inherited properties.
 */
using MelriRa.Application.Main.Dto;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Profissoes
{
    /// <summary>
    /// Lets DataContractSerializer handle a ProfissaoDtoNull wherever a ProfissaoDto is declared.
    /// </summary>
    [global::System.Runtime.Serialization.KnownType(typeof(ProfissaoDtoNull))]
    public class ProfissaoDto : EntityDto
    {
        private string descricao = string.Empty;
        /// <summary>
        /// Descrição da Profissão
        /// </summary>
        public virtual string Descricao
        {
            get
            {
                return this.descricao ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Profissoes.ProfissaoDto::Descricao()' is null.");
            }
            set
            {
                // Refuses null and keeps the old description; string.Empty is accepted.
                if (value == null)
                {
                    throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Profissoes.ProfissaoDto::Descricao()' to null.");
                }
                this.descricao = value;
            }
        }
    }
    public class ProfissaoDtoNull : ProfissaoDto
    {
        #region Sobrescritas

        /// <summary>
        /// Only getters are overridden, so assignments still pass through the base setters, but
        /// reads return these fixed values.
        /// </summary>
        public override string Descricao => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Profissoes.ProfissaoDtoNull::Descricao()' is null.");

        public override string Id => string.Empty ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.Profissoes.ProfissaoDtoNull::Id()' is null.");

        public override bool Ativo => false;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override TimeSpan Versao => TimeSpan.Zero;

        #endregion
    }
}
