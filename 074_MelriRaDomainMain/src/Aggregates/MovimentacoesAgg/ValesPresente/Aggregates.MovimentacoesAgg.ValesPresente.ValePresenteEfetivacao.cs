namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente
{
    using System;

    /// <summary>
    /// Classe que representa os campos necessários quando um Vale Presente for efetivado.
    /// </summary>
    public class ValePresenteEfetivacao
    {
        /// <summary>
        /// Construtor privado, usado por <see cref="Criar"/>.
        /// </summary>
        private ValePresenteEfetivacao()
        {
        }

        /// <summary>
        /// Only Build reaches this constructor. DataHora is always overwritten with DateTime.Now,
        /// whatever value the source instance held.
        /// </summary>
        private ValePresenteEfetivacao(string nomeusuario) : this()
        {
            this.NomeUsuario = nomeusuario;
            // This line runs last, so a date passed to ComDataHora never reaches the returned
            // instance. Only the caller's own instance keeps that date.
            this.DataHora = DateTime.Now;
        }

        #region Campos
        /// <summary>
        /// Gets o nome do usuário que efetivou as movimentações.
        /// </summary>
        /// <value>
        /// Nome do usuário que efetivou, requerido para auditoria.
        /// </value>
        public virtual string NomeUsuario { get; protected set; }

        /// <summary>
        /// Gets a data em que as movimentações foram efetivadas.
        /// </summary>
        /// <value>
        /// DataHora em que o Vale-presente foi efetivado.
        /// </value>
        public virtual DateTime DataHora { get; protected set; }

        #endregion

        #region Métodos de criação
        /// <summary>
        /// Cria uma nova instância a partir do usuário atual, com a data e hora atuais.
        /// </summary>
        /// <returns>A nova instância criada.</returns>
        protected virtual ValePresenteEfetivacao Build()
        {
            // Only NomeUsuario is copied. DataHora comes again from the constructor, so the copy's
            // time is when Build ran.
            return new ValePresenteEfetivacao(
                this.NomeUsuario);
        }

        /// <summary>
        /// Construtor em si. Cria-se uma nova entidade do tipo "ValePresenteEfetivacao".
        /// </summary>
        /// <returns>Retorna a entidade, com os valores default.</returns>
        public static ValePresenteEfetivacao Criar()
        {
            // DataHora starts as DateTime.MinValue and NomeUsuario as null.
            return new ValePresenteEfetivacao();
        }

        /// <summary>
        /// Setador do <see cref="NomeUsuario"/>.
        /// </summary>
        /// <param name="nomeusuario">O Nome do usuário que efetivou as movimentações.</param>
        /// <returns>Uma nova instância, com a propriedade setada.</returns>
        public virtual ValePresenteEfetivacao ComNomeUsuario(string nomeusuario)
        {
            // This changes the caller's instance as well as producing the copy, so both instances
            // hold the same name.
            this.NomeUsuario = nomeusuario;
            return (ValePresenteEfetivacao)this.Build();
        }

        /// <summary>
        /// Setador da <see cref="DataHora"/>.
        /// </summary>
        /// <param name="data">A data em que as movimentações foram efetivadas.</param>
        /// <returns>Uma nova instância criada a partir dos valores atuais.</returns>
        public virtual ValePresenteEfetivacao ComDataHora(DateTime data)
        {
            // The caller's instance receives this date. The returned instance instead carries the
            // time Build ran, and so differs from the data argument.
            this.DataHora = data;
            return (ValePresenteEfetivacao)this.Build();
        }
        #endregion
    }
}
