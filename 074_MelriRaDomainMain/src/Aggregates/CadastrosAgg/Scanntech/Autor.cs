/*
 * Describes the author of an event, holding only a description. Criar gives an empty instance;
 * ComDescricao sets the value on it and returns a fresh copy made by Build, so the receiver is
 * also changed.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Scanntech
{
    public class Autor
    {
        #region Propriedades
        /// <summary>
        /// Descripción del autor del evento
        /// </summary>
        public virtual string Descricao { get; protected set; }

        #endregion

        #region Construtores
        private Autor()
        {
        }

        public Autor(string descricao)
        {
            this.Descricao = descricao;
        }

        #endregion


        #region Métodos

        public static Autor Criar()
        {
            return new Autor();
        }

        public virtual Autor ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            // Returns a new object, not this, so further chained calls act on the copy.
            return this.Build();
        }

        public virtual Autor Build()
        {
            return new Autor(this.Descricao);
        }
        #endregion

    }
}
