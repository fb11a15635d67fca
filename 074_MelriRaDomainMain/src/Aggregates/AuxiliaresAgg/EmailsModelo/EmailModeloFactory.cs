
/*
 * Collects an email template's description, subject, body and reply-to address through chained
 * setters, then builds an EmailModelo from them. Each Setar method stores its value and returns
 * the same factory, so calls can come in any order.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo
{
    public class EmailModeloFactory : FactoryEntityBase<EmailModeloFactory>
    {

        private string _descricao;
        private string _assunto;
        private string _corpo;
        private string _emailParaResposta;

        public virtual EmailModeloFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual EmailModeloFactory SetarAssunto(string assunto)
        {
            _assunto = assunto;
            return this;
        }

        public virtual EmailModeloFactory SetarCorpo(string corpo)
        {
            _corpo = corpo;
            return this;
        }

        public virtual EmailModeloFactory SetarEmailParaResposta(string emailParaResposta)
        {
            _emailParaResposta = emailParaResposta;
            return this;
        }

        /// <summary>
        /// Fields never set reach the constructor as null. Each call builds a new EmailModelo from
        /// the same stored values.
        /// </summary>
        public virtual EmailModelo Criar()
        {
            return new EmailModelo(_descricao, _assunto, _corpo, _emailParaResposta, Ativo, Versao, Id);
        }
    }
}
