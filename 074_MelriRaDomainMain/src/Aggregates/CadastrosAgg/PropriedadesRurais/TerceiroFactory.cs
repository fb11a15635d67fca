/*
 * Builds Terceiro instances fluently: each Setar method stores one value in a field and returns
 * the same factory for chaining, and Criar passes the stored values to the Terceiro constructor,
 * where the name check applies.
 */
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais
{
    public class TerceiroFactory
    {
        string _nome;
        TipoContraparte _tipoContraparte;
        string _documento;
        decimal _participacao;

        #region Métodos
        public virtual TerceiroFactory SetarTipoContraparte(TipoContraparte tipoContraparte)
        {
            this._tipoContraparte = tipoContraparte;

            return this;
        }

        public virtual TerceiroFactory SetarDocumento(string documento)
        {
            this._documento = documento;

            return this;
        }

        public virtual TerceiroFactory SetarNome(string nome)
        {
            this._nome = nome;

            return this;
        }

        public virtual TerceiroFactory SetarParticipacao(decimal participacao)
        {
            this._participacao = participacao;

            return this;
        }

        /// <summary>
        /// The fields are not reset, so a second call reuses the earlier values. A name that was
        /// never set reaches the constructor as null, and an unset participation arrives as zero.
        /// </summary>
        public virtual Terceiro Criar()
        {
            var terceiro = new Terceiro(this._tipoContraparte, this._documento, this._nome, this._participacao);
            return terceiro;
        }
        #endregion
    }
}
