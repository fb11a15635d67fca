/*
 * Collects a description and an image through chained setters, then builds a FormatoAro from them
 * plus the Ativo, Versao and Id held by the base factory.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.FormatosAro
{
    public class FormatoAroFactory : FactoryEntityBase<FormatoAroFactory>
    {
        private string _descricao;
        private byte[] _imagem;

        public virtual FormatoAroFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;

            return this;
        }

        public virtual FormatoAroFactory SetarImagem(byte[] imagem)
        {
            _imagem = imagem;

            return this;
        }

        public virtual FormatoAro Criar()
        {
            // Criar can run before any setter, and a field left unset is passed as null.
            return new FormatoAro(_descricao, _imagem, Ativo, Versao, Id);
        }
    }
}
