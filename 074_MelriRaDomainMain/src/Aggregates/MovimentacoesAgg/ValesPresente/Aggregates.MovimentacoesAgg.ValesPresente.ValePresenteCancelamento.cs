namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente
{
    using System;

    /// <summary>
    /// Classe que representa os campos necessários quando um Vale Presente for cancelado.
    /// </summary>
    public class ValePresenteCancelamento
    {
        /// <summary>
        /// Construtor privado, usado por <see cref="Criar"/>.
        /// </summary>
        private ValePresenteCancelamento()
        {
        }

        /// <summary>
        /// Only Build reaches this constructor. It stamps DataHora with the local clock at the
        /// moment of the call, so every ComX call yields a new cancellation time.
        /// </summary>
        private ValePresenteCancelamento(string nomeusuario, string motivo) : this()
        {
            // DateTime.Now is local time (Kind Local). Comparing it with UTC values shifts it by
            // the server's offset.
            this.DataHora = DateTime.Now;
            this.NomeUsuario = nomeusuario;
            this.Motivo = motivo;
        }

        #region Campos
        /// <summary>
        /// Gets a data em que o Vale Presente foi cancelado.
        /// </summary>
        /// <value>
        /// DataHora em que o vale-presente foi cancelado.
        /// </value>
        public virtual DateTime DataHora { get; protected set; }

        /// <summary>
        /// Gets o nome do usuário que cancelou o Vale Presente.
        /// </summary>
        /// <value>
        /// Nome do usuário que cancelou o Vale Presente, requerido para auditoria.
        /// </value>
        public virtual string NomeUsuario { get; protected set; }

        /// <summary>
        /// Gets o motivo do cancelamento do Vale Presente.
        /// </summary>
        /// <value>
        /// Motivo escolhido pelo usuário para cancelar o Vale Presente.
        /// </value>
        public virtual string Motivo { get; protected set; }

        #endregion

        #region Métodos de criação
        /// <summary>
        /// Cria uma nova instância a partir dos valores atuais, com a data e hora atuais.
        /// </summary>
        /// <returns>A nova instância criada.</returns>
        protected virtual ValePresenteCancelamento Build()
        {
            // The copy takes NomeUsuario and Motivo from this instance, but never DataHora.
            // DataHora is always taken again from the constructor.
            return new ValePresenteCancelamento(
                this.NomeUsuario,
                this.Motivo);
        }

        /// <summary>
        /// Construtor em si. Cria-se uma nova entidade do tipo "ValePresenteCancelamento".
        /// </summary>
        /// <returns>Retorna a entidade, com os valores default.</returns>
        public static ValePresenteCancelamento Criar()
        {
            // All fields start at their defaults: DataHora is DateTime.MinValue, and NomeUsuario
            // and Motivo are null until a ComX call sets them.
            return new ValePresenteCancelamento();
        }

        /// <summary>
        /// Setador do <see cref="NomeUsuario"/>.
        /// </summary>
        /// <param name="nomeusuario">O Nome do usuário que cancelou o Vale Presente.</param>
        /// <returns>Uma nova instância, com a propriedade setada.</returns>
        public virtual ValePresenteCancelamento ComNomeUsuario(string nomeusuario)
        {
            // This sets the field on the current instance before Build copies it. The caller's
            // instance changes too, and the returned object is a different instance.
            this.NomeUsuario = nomeusuario;
            return (ValePresenteCancelamento)this.Build();
        }

        /// <summary>
        /// Setador da <see cref="Motivo"/>.
        /// </summary>
        /// <param name="motivo">O motivo do cancelamento do Vale Presente.</param>
        /// <returns>Uma nova instância, com a propriedade setada.</returns>
        public virtual ValePresenteCancelamento ComMotivo(string motivo)
        {
            // The caller's instance keeps the new Motivo as well. To keep both values, chain the
            // calls on the returned instances, because each Build copies the values set so far.
            this.Motivo = motivo;
            return (ValePresenteCancelamento)this.Build();
        }
        #endregion
    }
}
