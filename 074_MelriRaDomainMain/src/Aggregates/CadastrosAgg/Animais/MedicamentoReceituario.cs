/*
 * Holds one medicine entry of a prescription: the medicine name, its dose, administration type,
 * posology and a free-text note. The three typed fields are stored in BSON through the serializers
 * named on their properties, and the Dose one accepts either a plain description string or a full
 * document when read back. It can be built empty and filled through the setters, or in one call
 * through the full constructor, which routes each value through the same properties.
 */
using MongoDB.Bson.Serialization.Attributes;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Mapper;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Doses;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Posologias;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposAdministracao;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
    public class MedicamentoReceituario
    {
        #region Atributos
        private string _medicamento;
        private Dose _dose;
        private TipoAdministracao _tipoAdministracao;
        private Posologia _posologia;
        private string _observacao;
        #endregion

        #region Propriedades
        public virtual string Medicamento
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._medicamento; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._medicamento = value; }
        }

        /// <summary>
        /// DoseSerializer writes this value as a document of its writable properties but reads
        /// either such a document or a bare string, so records holding only a dose description
        /// string still load as a Dose with just that description set.
        /// </summary>
        [BsonSerializer(typeof(DoseSerializer))]
        public virtual Dose Dose
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._dose; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._dose = value; }
        }

        [BsonSerializer(typeof(TipoAdministracaoSerializer))]
        public virtual TipoAdministracao TipoAdministracao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._tipoAdministracao; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._tipoAdministracao = value; }
        }

        [BsonSerializer(typeof(PosologiaSerializer))]
        public virtual Posologia Posologia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._posologia; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._posologia = value; }
        }

        public virtual string Observacao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._observacao; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._observacao = value; }
        }
        #endregion

        #region Construtores
        /// <summary>
        /// Assigns through the virtual properties rather than the fields, so a subclass overriding
        /// a setter sees these values too; chaining to this() runs the empty constructor first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MedicamentoReceituario(string medicamento, Dose dose, TipoAdministracao tipoAdministracao, Posologia posologia, string observacao)
            : this()
        {
            this.Medicamento = medicamento;
            this.Dose = dose;
            this.TipoAdministracao = tipoAdministracao;
            this.Posologia = posologia;
            this.Observacao = observacao;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MedicamentoReceituario()
        {
        }
        #endregion
    }
}
