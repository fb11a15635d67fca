/*
 * Holds five text fields of an authorization result as a settable DTO, plus a null-object subclass
 * whose getters return empty strings. Every backing field starts as string.Empty, so a fresh
 * instance reads empty strings, not null, until a setter stores something else. KnownType lets a
 * DataContractSerializer accept the null subclass wherever the base type is declared.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(AutorizacaoFarmaciaPopularDtoNull))]
    public class AutorizacaoFarmaciaPopularDto
    {
        private string _solicitacaoFarmacia = string.Empty;
        public virtual string SolicitacaoFarmacia
        {
            get => _solicitacaoFarmacia;
            set => _solicitacaoFarmacia = value;
        }

        private string _descricaoMensagem = string.Empty;
        public virtual string DescricaoMensagem
        {
            get => _descricaoMensagem;
            set => _descricaoMensagem = value;
        }

        private string _autorizacaoSolicitacao = string.Empty;
        public virtual string AutorizacaoSolicitacao
        {
            get => _autorizacaoSolicitacao;
            set => _autorizacaoSolicitacao = value;
        }

        private string _nomePessoa = string.Empty;
        public virtual string NomePessoa
        {
            get => _nomePessoa;
            set => _nomePessoa = value;
        }

        private string _numeroAutorizacao = string.Empty;
        public virtual string NumeroAutorizacao
        {
            get => _numeroAutorizacao;
            set => _numeroAutorizacao = value;
        }
    }

    /// <summary>
    /// Only the getters are overridden, so a setter call still runs the inherited setter and writes
    /// the base field, but every read on this subclass returns string.Empty regardless.
    /// </summary>
    public class AutorizacaoFarmaciaPopularDtoNull: AutorizacaoFarmaciaPopularDto
    {
        public override string SolicitacaoFarmacia => string.Empty;

        public override string DescricaoMensagem => string.Empty;

        public override string AutorizacaoSolicitacao => string.Empty;

        public override string NomePessoa => string.Empty;

        public override string NumeroAutorizacao => string.Empty;
    }
}
