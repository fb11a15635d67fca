namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.ComponentModel;
    using Crosscutting.Enum;
    using ArquivoTipo = Crosscutting.Enum.ArquivoTipo;
    using Crosscutting.File;

    /// <summary>
    /// Implementa a interface IRegistro e deve ser
    /// derivado por todos os layouts para criar seus
    /// valores defaults e informar os erros gerados.
    /// </summary>
    public abstract class Registro : IRegistro,
        System.ComponentModel.INotifyPropertyChanged
    {
        private bool chaveValida;
        private readonly List<string> erros;
        private readonly List<string> advertencias;
        /// <summary>
        /// Neither this field nor ocorrencia is ever assigned, so the base properties report false
        /// and the enum's default value. A layout that needs a different value overrides the
        /// virtual property.
        /// </summary>
        private readonly bool obrigatorio;
        private readonly ArquivoTipo.TipoDeOcorrencia ocorrencia;

        /// <summary>
        /// Cria o Registro.
        /// </summary>
        protected Registro()
        {
            // Both lists are created once and exposed by reference through Erros and Advertencias.
            // Validation code adds to them directly, and they are never replaced or cleared here.
            this.erros = new List<string>();
            this.advertencias = new List<string>();
        }

        /// <summary>
        /// O tipo do registro para preenchimento do campo REG.
        /// </summary>
        public abstract string REG
        {
            get;
        }

        /// <summary>
        /// Retorna o formatado do registro baseado nas propriedades do objeto.
        /// </summary>
        /// <returns>Uma string com o formatado do registro.</returns>
        public abstract string Layout();

        /// <summary>
        /// Lista de erros na validacao do layout.
        /// </summary>
        public List<string> Erros
        {
            get { return this.erros; }
        }

        /// <summary>
        /// Lista de advertencias na validacao do layout.
        /// </summary>
        public List<string> Advertencias
        {
            get { return this.advertencias; }
        }

        /// <summary>
        /// Indica se o registro e obrigatorio no arquivo.
        /// </summary>
        public virtual bool Obrigatorio
        {
            get { return this.obrigatorio; }
        }

        /// <summary>
        /// Indica se o registro esta com chave valida.
        /// </summary>
        public bool ChaveValida
        {
            get { return this.chaveValida; }
        }

        /// <summary>
        /// Indica o tipo de ocorrencia do registro no arquivo.
        /// </summary>
        public virtual ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return this.ocorrencia; }
        }

        /// <summary>
        /// Indica o numero alvo para contagem.
        /// </summary>
        public virtual int Contador
        {
            // By default each record counts as one. Layouts whose count differs override this.
            get { return 1; }
        }

        /// <summary>
        /// Retorna qual property esta sendo acessa.
        /// </summary>
        /// <typeparam name="T">Tipo da property.</typeparam>
        /// <param name="expr">Expressao da property.</param>
        /// <returns>PropertyInfo da property.</returns>
        public PropertyInfo GetProperty<T>(Expression<Func<T>> expr)
        {
            // Only a direct member access is accepted. A lambda whose body is wrapped in a
            // conversion, such as a value-type property returned as object, arrives as a
            // UnaryExpression and throws here.
            var member = expr.Body as MemberExpression;
            if (member == null)
            {
                throw new InvalidOperationException(
                    "Expression is not a member access expression.");
            }

            // A member access can also point to a field, so this second check rejects fields while
            // still letting properties through.
            var prop = member.Member as PropertyInfo;
            if (prop == null)
            {
                throw new InvalidOperationException(
                    "Member in expression is not a property.");
            }

            return prop;
        }

        /// <summary>
        /// Seta se a chave e valida.
        /// </summary>
        /// <param name="valor">Indica se a chave e valida.</param>
        /// <returns>Retorna o proprio layout para concatenacao de operacoes.</returns>
        public IRegistro SetarChaveValida(bool valor)
        {
            // Returns the record itself so that calls can be chained.
            this.chaveValida = valor;
            return this;
        }

        /// <summary>
        /// Acionado sempre que existir alguma modificacao na 
        /// propriedade de um layout.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifica todos os observadores sobre a mudanca no
        /// objeto por intermedio da propriedade.
        /// </summary>
        /// <param name="propertyName">Nome da propriedade.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first. That way a subscriber removed between the
            // null check and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Notifica todos os observadores sobre a mudanca no
        /// objeto por intermedio de uma expressao lambda.
        /// </summary>
        /// <typeparam name="T">Tipo da propriedade.</typeparam>
        /// <param name="selectorExpression">Expressao lambda de selecao.</param>
        protected virtual void OnPropertyChanged<T>(Expression<Func<T>> selectorExpression)
        {
            if (selectorExpression == null)
            {
                throw new ArgumentNullException("selectorExpression");
            }

            // Unlike GetProperty, this accepts fields as well as properties, because only the
            // member name is used.
            var body = selectorExpression.Body as MemberExpression;
            if (body == null)
            {
                throw new ArgumentException("The body must be a member expression");
            }

            this.OnPropertyChanged(body.Member.Name);
        }

        /// <summary>
        /// Atualiza o valor de uma propriedade informada por uma lambda expression.
        /// </summary>
        /// <typeparam name="T">Tipo da propriedade.</typeparam>
        /// <param name="field">Atributo.</param>
        /// <param name="value">Novo valor.</param>
        /// <param name="selectorExpression">Expressao lambda.</param>
        /// <returns>Retorna true caso o valor na propriedade tenha sido atualizado.</returns>
        protected bool SetField<T>(ref T field, T value, Expression<Func<T>> selectorExpression)
        {
            // The default comparer treats two nulls as equal. Assigning the value already held is
            // a no-op that raises no notification and returns false.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            // The field is written before the notification is raised, so handlers that read the
            // property see the new value.
            field = value;
            this.OnPropertyChanged(selectorExpression);
            return true;
        }
    }
}
