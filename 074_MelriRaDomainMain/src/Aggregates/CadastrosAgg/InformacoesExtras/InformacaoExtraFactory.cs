/*
 * Builds InformacaoExtra objects through chained calls. Each Setar method stores one value and
 * returns the same factory. Criar passes the stored values, plus Ativo, Versao and Id from the
 * base factory, to the entity constructor.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesExtras
{
    public class InformacaoExtraFactory : FactoryEntityBase<InformacaoExtraFactory>
    {
        private long _codigo;
        private string _descricao;
        private string _informacao;

        public virtual InformacaoExtraFactory SetarCodigo(long codigo)
        {
            _codigo = codigo;
            return this;
        }

        public virtual InformacaoExtraFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual InformacaoExtraFactory SetarInformacao(string informacao)
        {
            _informacao = informacao;
            return this;
        }

        public virtual InformacaoExtra Criar()
        {
            // If SetarCodigo is never called, the code is 0. An unset description or text reaches
            // the entity's length checks.
            return new InformacaoExtra(_codigo, _descricao, _informacao, Ativo, Versao, Id);
        }
    }
}
