/*
 * Holds one third party that shares a rural property: its counterparty type, document, name and
 * participation share, all behind protected setters.
 */
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais
{
    public class Terceiro
    {
        #region Construtores
        public Terceiro(TipoContraparte tipoContraparte, string documento, string nome, decimal participacao)
        {
            // Only the name is checked, and it must have at least one character. The document and
            // participation are kept as given, so an empty document or a zero share still passes.
            AssertionConcern.AssertArgumentLength(nome, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Nome", this.GetType().Name));
            this.TipoContraparte = tipoContraparte;
            this.Documento = documento;
            this.Nome = nome;
            this.Participacao = participacao;
        }
        #endregion
        #region Propriedades
        public virtual TipoContraparte TipoContraparte
        {
            get;
            protected set;
        }

        public virtual string Documento
        {
            get;
            protected set;
        }

        public virtual string Nome
        {
            get;
            protected set;
        }

        public virtual decimal Participacao
        {
            get;
            protected set;
        }
        #endregion
        #region Construtores auxiliares
        /// <summary>
        /// Skips the name check, leaving the name and document null and the participation zero.
        /// </summary>
        public Terceiro()
        {
        }
        #endregion
    }
}
