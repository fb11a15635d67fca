/*
 * Collects the measurements of an optical frame through a fluent builder and turns them into an
 * ArmacaoOtica whose properties cannot be changed from outside its class hierarchy. Each Setar
 * method stores one string and returns the same factory, so calls can be chained in any order.
 * Criar then reads all six stored fields at once. Nothing is validated or converted, and any value
 * never set reaches the object as null.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.InformacoesOticas
{
    public class ArmacaoOticaFactory
    {
        /// <summary>
        /// These fields keep their last assigned value across Criar calls. A factory reused for a
        /// second frame carries over anything not set again.
        /// </summary>
        string _vertical;
        string _horizontal;
        string _ponte;
        string _diagonal;
        string _distancia;
        string _observacao;

        public virtual ArmacaoOticaFactory SetarVertical(string vertical)
        {
            _vertical = vertical;

            return this;
        }

        public virtual ArmacaoOticaFactory SetarPonte(string ponte)
        {
            _ponte = ponte;

            return this;
        }

        public virtual ArmacaoOticaFactory SetarHorizontal(string horizontal)
        {
            _horizontal = horizontal;

            return this;
        }

        public virtual ArmacaoOticaFactory SetarDiagonal(string diagonal)
        {
            _diagonal = diagonal;

            return this;
        }

        /// <summary>
        /// The value set here ends up in the DistanciaVertice property; there is no property named
        /// Distancia.
        /// </summary>
        public virtual ArmacaoOticaFactory SetarDistancia(string distancia)
        {
            _distancia = distancia;

            return this;
        }

        public virtual ArmacaoOticaFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;

            return this;
        }

        /// <summary>
        /// Fields are passed by position, and the constructor expects vertical, ponte, horizontal
        /// rather than the field declaration order. Reordering either parameter list would silently
        /// swap strings.
        /// </summary>
        public virtual ArmacaoOtica Criar()
        {
            return new ArmacaoOtica(_vertical, _ponte, _horizontal, _diagonal, _distancia, _observacao);
        }
    }

    public class ArmacaoOtica
    {
        public ArmacaoOtica(string vertical, string ponte, string horizontal, string diagonal, string distanciaVertice, string observacao)
        {
            Vertical = vertical;
            Ponte = ponte;
            Horizontal = horizontal;
            Diagonal = diagonal;
            DistanciaVertice = distanciaVertice;
            Observacao = observacao;
        }
        /// <summary>
        /// Leaves every property null. Only a subclass can assign them afterwards, since the
        /// setters are protected.
        /// </summary>
        public ArmacaoOtica()
        {
            
        }

        #region Propriedades
        public virtual string Vertical { get; protected set; }
        public virtual string Ponte { get; protected set; }
        public virtual string Horizontal { get; protected set; }
        public virtual string Diagonal { get; protected set; }
        public virtual string DistanciaVertice { get; protected set; }
        public virtual string Observacao { get; protected set; }
        #endregion
    }
}
