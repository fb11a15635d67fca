/*
 * Fluent builder for CartaCorrecao, storing each value through chained Setar calls that return the
 * same factory and passing them all, with the inherited Ativo, Versao and Id, to the constructor
 * in Criar. Fields left unset reach the constructor as their type defaults.
 */
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao
{
    public class CartaCorrecaoFactory : FactoryEntityBase<CartaCorrecaoFactory>
    {
        private string FChaveAcessoNFe;
        private string FCpfCnpj;
        private int FCodigoIbgeUf;
        private string FDescricao;
        private ObjectId FMovimentacaoReferencia;
        private string FNomeUsuario;
        private int FSequencia;

        public virtual CartaCorrecaoFactory SetarNomeUsuario(string nomeUsuario)
        {
            FNomeUsuario = nomeUsuario;
            return this;
        }

        public virtual CartaCorrecaoFactory SetarDescricao(string descricao)
        {
            FDescricao = descricao;
            return this;
        }

        public virtual CartaCorrecaoFactory SetarSequencia(int sequencia)
        {
            FSequencia = sequencia;
            return this;
        }

        public virtual CartaCorrecaoFactory SetarMovimentacaoReferencia(string movimentacaoReferencia)
        {
            // The parse result is ignored; TryParse writes its out value even on failure, so an
            // unparsable string leaves the reference at the default ObjectId.
            ObjectId.TryParse(movimentacaoReferencia, out FMovimentacaoReferencia);
            return this;
        }

        public virtual CartaCorrecaoFactory SetarCpfCnpj(string cpfCnpj)
        {
            FCpfCnpj = cpfCnpj;
            return this;
        }

        public virtual CartaCorrecaoFactory SetarCodigoIbgeUf(int codigoIbgeUf)
        {
            FCodigoIbgeUf = codigoIbgeUf;
            return this;
        }

        public virtual CartaCorrecaoFactory SetarChaveAcessoNFe(string chaveAcessoNFe)
        {
            FChaveAcessoNFe = chaveAcessoNFe;
            return this;
        }

        public virtual CartaCorrecao Criar()
        {
            // Each call builds a new CartaCorrecao from the current field values, so repeated
            // calls after further Setar changes give separate entities.
            return new CartaCorrecao(FCpfCnpj, FCodigoIbgeUf, FDescricao, FSequencia, FMovimentacaoReferencia, FChaveAcessoNFe, FNomeUsuario, Ativo, Versao, Id);
        }
    }
}
