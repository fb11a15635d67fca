using System.Collections.Generic;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Objects;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Enums.TributacoesEstaduais;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Cadastros.TributacoesEstaduais
{
    /// <summary>
    /// A state tax rule: its rates are set class by class (the class is a TipoCalculo name) and
    /// CriarPercentual closes them under a state; a later rate of the same class replaces the
    /// earlier one. ValidarPercentuais runs once every state is closed.
    /// </summary>
    public class TributacaoEstadualConversao
    {
        private readonly IDictionary<TipoCalculo, Percentual> _percentuais = new Dictionary<TipoCalculo, Percentual>();

        public void SetarTributacaoEstadual(int codigo, string descricao)
        {
            Id = codigo;
            Descricao = descricao;
        }

        public void SetarPercentual(int codigoCstCsosn, string tipoCalculo, int origem, string modalidadeBaseCalculo,
            string modalidadeBaseCalculoSt, decimal percentualBaseCalculo, decimal percentualBaseCalculoIcms,
            decimal percentualBaseCalculoMva, decimal percentualBaseCalculoMvaInterno, decimal percentualBaseCalculoIcmsSt,
            decimal percentualReducaoBaseCalculo, decimal percentualDiferimento, decimal percentualFundoCombatePobreza,
            decimal percentualDesoneracao, string observacao, int cfop)
        {
            _percentuais[tipoCalculo.StringToEnum<TipoCalculo>()] = new Percentual(codigoCstCsosn, origem, modalidadeBaseCalculo,
                modalidadeBaseCalculoSt, percentualBaseCalculo, percentualBaseCalculoIcms, percentualBaseCalculoMva,
                percentualBaseCalculoMvaInterno, percentualBaseCalculoIcmsSt, percentualReducaoBaseCalculo, percentualDiferimento,
                percentualFundoCombatePobreza, percentualDesoneracao, observacao, cfop);
        }

        public void CriarPercentual(int codigoIbge)
        {
            PercentuaisEstaduais.Add(new PercentualEstadualConversao(codigoIbge, _percentuais));
            _percentuais.Clear();
        }

        public void ValidarPercentuais()
        {
            foreach (var percentualEstadual in PercentuaisEstaduais)
                percentualEstadual.ValidarPercentuais();
        }

        /// <summary>
        /// The printer's tax code comes by name, as a TipoTributacao member.
        /// </summary>
        public void SetarTributacaoEcf(string tributacaoEcf, decimal aliquotaEcf)
        {
            TributacaoEcf = tributacaoEcf.StringToEnum<TipoTributacao>();
            AliquotaEcf = aliquotaEcf;
        }

        public int Id { get; private set; }
        public string Descricao { get; private set; }
        public TipoTributacao TributacaoEcf { get; private set; }
        public decimal AliquotaEcf { get; private set; }

        /// <summary>
        /// The selected company's state: a rule for any other state is interstate.
        /// </summary>
        public int UfCodigoIbge => InformacaoPadrao.UfCodigoIbgeEmpresaSelecionada;

        public IList<PercentualEstadualConversao> PercentuaisEstaduais { get; } = new List<PercentualEstadualConversao>();
    }
}
