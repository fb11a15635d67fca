/*
 * Holds financial settings: interest and fine percentages, grace days, the 40-column receipt flag,
 * the interest calculation type, email templates, and chart-of-account and cost-centre references.
 * Account and cost-centre setters look records up by id in the InformacaoPropriedade tables, and
 * their default counterparts are copied from InformacaoPadrao. Every Referencia starts as a
 * ReferenciaNull placeholder. The *Valido properties report whether the chosen account or cost
 * centre has replaced that placeholder.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Configuracoes;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Configuracoes.Objects
{
    public class Financeiro
    {
        /// <summary>
        /// The percentages and grace days are stored exactly as passed, with no range check.
        /// </summary>
        public decimal PercentualJuro { get; private set; }
        public decimal PercentualMulta { get; private set; }
        public int DiasCarenciaJuroMulta { get; private set; }
        public bool ImprimirRecibo40Colunas { get; private set; }
        /// <summary>
        /// Interest is simple until SetarTipoCalculoJuro converts a string into another
        /// TipoCalculoJuro value.
        /// </summary>
        public TipoCalculoJuro TipoCalculoJuro { get; private set; } = TipoCalculoJuro.Simples;
        public Referencia ModeloEmailBoleto { get; private set; } = new ReferenciaNull();
        public Referencia CentroDeCustoPadrao { get; private set; } = new ReferenciaNull();

        public Referencia PlanoContaEntrada { get; private set; } = new ReferenciaNull();
        public Referencia PlanoContaEntradaPadrao { get; private set; } = new ReferenciaNull();
        public Referencia CentroDeCustoEntrada { get; private set; } = new ReferenciaNull();
        public Referencia PlanoContaSaida { get; private set; } = new ReferenciaNull();
        public Referencia PlanoContaSaidaPadrao { get; private set; } = new ReferenciaNull();
        public Referencia CentroDeCustoSaida { get; private set; } = new ReferenciaNull();
        public Referencia ModeloEmailCobrancaInadimplente { get; private set; } = new ReferenciaNull();
        public Referencia ModeloEmailCobrancaAdimplente { get; private set; } = new ReferenciaNull();

        public void SetarPercentualJuro(decimal percentualJuro)
        {
            PercentualJuro = percentualJuro;
        }

        public void SetarPercentualMulta(decimal percentualMulta)
        {
            PercentualMulta = percentualMulta;
        }

        public void SetarTipoCalculoJuro(string tipoCalculo)
        {
            TipoCalculoJuro = tipoCalculo.StringToEnum<TipoCalculoJuro>();
        }

        public void SetarDiasCarenciaJuroMulta(int diasCarenciaJuroMulta)
        {
            DiasCarenciaJuroMulta = diasCarenciaJuroMulta;
        }

        public void SetarEmailBoleto(int idModeloEmail)
        {
            // Id 0 keeps the placeholder. A nonzero id with no matching template stores a
            // Referencia whose code and description are null, because of the ?. operators.
            if (idModeloEmail == 0) return;

            var modeloEmailDb = InformacaoPropriedade.EmailModelos[idModeloEmail].SingleOrDefault();

            ModeloEmailBoleto = new Referencia(modeloEmailDb?.ObjectId, modeloEmailDb?.Descricao);
        }

        /// <summary>
        /// False while PlanoContaEntrada is still the ReferenciaNull placeholder it starts with.
        /// </summary>
        public bool PlanoContaEntradaValido => !PlanoContaEntrada.Is<ReferenciaNull>();

        public void SetarPlanoContaEntrada(int idPlanoContaEntrada)
        {
            // The default account is refreshed before any early return. For example,
            // SetarPlanoContaEntrada(0) fills PlanoContaEntradaPadrao but leaves PlanoContaEntrada
            // as the placeholder, so PlanoContaEntradaValido stays false.
            PlanoContaEntradaPadrao = new Referencia(InformacaoPadrao.PlanoContaEntradaPadrao.CodigoUnico, InformacaoPadrao.PlanoContaEntradaPadrao.Descricao);

            if (idPlanoContaEntrada == 0)
                return;

            var planoContaEntrada = InformacaoPropriedade.PlanosConta[idPlanoContaEntrada].SingleOrDefault();
            // Unlike the email setters, an unknown id leaves the previous reference untouched
            // instead of storing null fields. This method also reads CodigoUnico rather than
            // ObjectId.
            if (planoContaEntrada == null)
                return;

            PlanoContaEntrada = new Referencia(planoContaEntrada.CodigoUnico, planoContaEntrada.Descricao);
        }

        public bool PlanoContaSaidaValido => !PlanoContaSaida.Is<ReferenciaNull>();
        public void SetarPlanoContaSaida(int idPlanoContaSaida)
        {
            // Mirrors SetarPlanoContaEntrada: the default outbound account is set first, whatever
            // the id turns out to be.
            PlanoContaSaidaPadrao = new Referencia(InformacaoPadrao.PlanoContaSaidaPadrao.CodigoUnico, InformacaoPadrao.PlanoContaSaidaPadrao.Descricao);

            if (idPlanoContaSaida == 0)
                return;

            var planoContaSaida = InformacaoPropriedade.PlanosConta[idPlanoContaSaida].SingleOrDefault();
            if (planoContaSaida == null)
                return;

            PlanoContaSaida = new Referencia(planoContaSaida.CodigoUnico, planoContaSaida.Descricao);
        }

        public bool CentroCustoEntradaValido => !CentroDeCustoEntrada.Is<ReferenciaNull>();

        public void SetarCentroCustoEntrada(int idCentroCustoEntrada)
        {
            // The entrada and saida cost-centre setters share this call, so whichever runs first
            // loads the default cost centre.
            SetarCentroCustoPadrao();

            if (idCentroCustoEntrada == 0)
                return;

            var centroCustoEntrada = InformacaoPropriedade.CentrosCusto[idCentroCustoEntrada].SingleOrDefault();
            if (centroCustoEntrada == null)
                return;

            CentroDeCustoEntrada = new Referencia(centroCustoEntrada.CodigoUnico, centroCustoEntrada.Descricao);
        }

        public bool CentroCustoSaidaValido => !CentroDeCustoSaida.Is<ReferenciaNull>();

        public void SetarCentroCustoSaida(int idCentroCustoSaida)
        {
            SetarCentroCustoPadrao();

            if (idCentroCustoSaida == 0)
                return;

            var centroCustoSaida = InformacaoPropriedade.CentrosCusto[idCentroCustoSaida].SingleOrDefault();
            if (centroCustoSaida == null)
                return;

            CentroDeCustoSaida = new Referencia(centroCustoSaida.CodigoUnico, centroCustoSaida.Descricao);
        }

        /// <summary>
        /// Fills CentroDeCustoPadrao from InformacaoPadrao only while it is still the placeholder.
        /// Later calls keep the first value loaded.
        /// </summary>
        private void SetarCentroCustoPadrao()
        {
            if (!CentroDeCustoPadrao.Is<ReferenciaNull>())
                return;

            CentroDeCustoPadrao = new Referencia(InformacaoPadrao.CentroCustoPadrao.CodigoUnico, InformacaoPadrao.CentroCustoPadrao.Descricao);
        }

        public void SetarModeloEmailCobrancaInadimplente(int idModeloEmail)
        {
            // Same rule as the boleto template: 0 keeps the placeholder, and an unknown id yields
            // a Referencia with null code and description.
            if (idModeloEmail == 0) return;

            var modeloEmailDb = InformacaoPropriedade.EmailModelos[idModeloEmail].SingleOrDefault();

            ModeloEmailCobrancaInadimplente = new Referencia(modeloEmailDb?.ObjectId, modeloEmailDb?.Descricao);
        }

        public void SetarModeloEmailCobrancaAdimplente(int idModeloEmail)
        {
            if (idModeloEmail == 0) return;

            var modeloEmailDb = InformacaoPropriedade.EmailModelos[idModeloEmail].SingleOrDefault();

            ModeloEmailCobrancaAdimplente = new Referencia(modeloEmailDb?.ObjectId,modeloEmailDb?.Descricao);
        }

        public void SetarImprimirRecibo40Colunas(bool imprimirRecibo40Colunas)
        {
            ImprimirRecibo40Colunas = imprimirRecibo40Colunas;
        }
    }
}
