/*
 * Fluent builder for MensagemWhatsappModelo. The Setar methods store the description and the
 * message and return the factory for chaining, while Ativo, Versao and Id come from
 * FactoryEntityBase. Criar passes all five values to the entity constructor, which validates them.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.MensagensWhatsappModelo
{
    public class MensagemWhatsappModeloFactory : FactoryEntityBase<MensagemWhatsappModeloFactory>
    {
        #region Field Descriptors

        private string _descricao;
        private string _mensagem;

        #endregion

        #region Public Methods

        public virtual MensagemWhatsappModeloFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual MensagemWhatsappModeloFactory SetarMensagem(string mensagem)
        {
            _mensagem = mensagem;
            return this;
        }

        public virtual MensagemWhatsappModelo Criar()
        {
            return new MensagemWhatsappModelo(_descricao, _mensagem, Ativo, Versao, Id);
        }
        #endregion
    }
}
