/*
 * Holds an IPI conversion record: an id, an active flag, a description, and separate entry and
 * exit IPI settings. Each setter replaces its whole object, and the CST type is fixed by which
 * setter is called.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Enums.TributacoesFederais;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais
{
    public class TributacaoIpiConversao
    {
        public int Id { get; private set; }

        public bool Ativo { get; private set; }

        public string Descricao { get; private set; }

        /// <summary>
        /// Both properties start as IpiNull, so they are non-null before SetarIpiEntrada or
        /// SetarIpiSaida runs.
        /// </summary>
        public Ipi IpiEntrada { get; private set; } = new IpiNull();

        public Ipi IpiSaida { get; private set; } = new IpiNull();

        public void SetarTributacaoIpi(int id, bool ativo, string descricao)
        {
            SetarId(id);
            SetarAtivo(ativo);
            SetarDescricao(descricao);
        }

        private void SetarId(int id) => Id = id;

        private void SetarAtivo(bool ativo) => Ativo = ativo;

        private void SetarDescricao(string descricao) => Descricao = descricao.ToStringEmpty();

        /// <summary>
        /// The caller cannot choose the type: it is always TipoCstIpi.Entrada. A null codigoCst is
        /// passed on unchanged.
        /// </summary>
        public void SetarIpiEntrada(int? codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, int codigoEnquadramento) =>
            IpiEntrada = new IpiEntrada(TipoCstIpi.Entrada, codigoCst, percentualBaseCalculo, percentual, valorUnidade, codigoEnquadramento);

        /// <summary>
        /// Same as SetarIpiEntrada, but it builds an IpiSaida with the Saida type.
        /// </summary>
        public void SetarIpiSaida(int? codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, int codigoEnquadramento) =>
            IpiSaida = new IpiSaida(TipoCstIpi.Saida, codigoCst, percentualBaseCalculo, percentual, valorUnidade, codigoEnquadramento);
    }
}
