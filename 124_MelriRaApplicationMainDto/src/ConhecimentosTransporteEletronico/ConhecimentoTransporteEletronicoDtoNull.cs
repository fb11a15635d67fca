/*
 * Provides an empty transport document whose declared members each return a fixed neutral value,
 * so callers can read a missing document without null checks. Text members give empty strings,
 * numbers give zero, dates give DateTime.MinValue, time spans give TimeSpan.Zero and enums give
 * one chosen member. Nested DTOs come back as their own ...DtoNull counterparts, so a chain such
 * as Remetente followed by one of its members reads from further null objects instead of throwing.
 * Collections come back empty, so loops over them run zero times and LINQ sums over them yield
 * zero. Nothing is stored: each getter builds or fetches its value again on every read.
 */
namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    /// <summary>
    /// Derives from ConhecimentoTransporteEletronicoDto and overrides its members, so any code
    /// typed to the base class accepts it; with no fields, all instances behave alike.
    /// </summary>
    public class ConhecimentoTransporteEletronicoDtoNull : ConhecimentoTransporteEletronicoDto
    {
        /// <summary>
        /// Reports false, so branches keyed on this flag skip the OutrosServicos handling, yet the
        /// ConhecimentoTransporteEletronicoOutrosServicos property below still returns a null
        /// object rather than null.
        /// </summary>
        public override bool IsCteOutrosServicos => false;

        public override string TipoCteToText
        {
            get { return string.Empty; }
        }

        public override ConhecimentoTransporteEletronicoOutrosServicosDto ConhecimentoTransporteEletronicoOutrosServicos
        {
            // A new OutrosServicosDtoNull is built on every read, so two reads never give the same
            // reference and any change made to the returned object is gone on the next read.
            get { return new ConhecimentoTransporteEletronicoOutrosServicosDtoNull(); }
        }

        public override MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDto Historico
        {
            get { return new MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDtoNull(); }
        }

        public override MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto Situacao
        {
            // Unlike its neighbours this builds the base SituacaoMovimentacaoDto, not a Null
            // subclass, so it carries whatever defaults that class's constructor sets.
            get { return new MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto(); }
        }

        public override System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto> SituacoesDisponiveis
        {
            // Enumerable.Empty returns a cached empty sequence, so reading this allocates nothing,
            // and Count() on it is 0.
            get { return System.Linq.Enumerable.Empty<MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto>(); }
        }

        public override System.DateTime DataInclusao
        {
            // DateTime.MinValue serves as the no-date value; a test such as DataInclusao <
            // DateTime.Now is true for it, and an ascending sort by this date puts this object
            // first.
            get { return System.DateTime.MinValue; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override System.TimeSpan Versao
        {
            // TimeSpan.Zero compares below any positive TimeSpan, so a comparison against a stored
            // positive Versao always finds this one smaller.
            get { return System.TimeSpan.Zero; }
        }

        public override string ToText
        {
            get { return string.Empty; }
        }

        public override MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto Remetente
        {
            // Remetente, Destinatario, Expedidor, Recebedor, Tomador and Empresa each build their
            // own PessoaDtoNull, so reading a member of any party gives that null person's
            // defaults instead of a NullReferenceException.
            get { return new MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull(); }
        }

        public override MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.OperacaoFiscalDto CfopPadraoCteOperacaoInterna
        {
            // The internal and interstate defaults, and OperacaoFiscal further down, each return a
            // separate OperacaoFiscalDtoNull, paired with empty NaturezaOperacao strings.
            get { return new MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.OperacaoFiscalDtoNull(); }
        }

        public override string NaturezaOperacaoPadraoCteOperacaoInterna
        {
            get { return string.Empty; }
        }

        public override MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.OperacaoFiscalDto CfopPadraoCteOperacaoInterestadual
        {
            get { return new MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.OperacaoFiscalDtoNull(); }
        }

        public override string NaturezaOperacaoPadraoCteOperacaoInterestadual
        {
            get { return string.Empty; }
        }

        public override MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto Destinatario
        {
            get { return new MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull(); }
        }

        public override MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto Expedidor
        {
            get { return new MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull(); }
        }

        public override MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto Recebedor
        {
            get { return new MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull(); }
        }

        public override MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto Tomador
        {
            get { return new MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull(); }
        }

        public override MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto Empresa
        {
            get { return new MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull(); }
        }

        public override MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDto Sequencia
        {
            get { return new MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes.SequenciaMovimentacaoDtoNull(); }
        }

        public override string Serie
        {
            get { return string.Empty; }
        }

        public override string SequenciaReferencia
        {
            get { return string.Empty; }
        }

        public override MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe TipoServico
        {
            // These enum values are explicit choices rather than default(T); TipoServico and Tipo
            // both report Normal, so a switch on either takes its Normal branch for this object.
            get { return MelriRa.Infrastructure.Crosscutting.Enum.TipoServicoCTe.Normal; }
        }

        public override MelriRa.Infrastructure.Crosscutting.Enum.TipoCte Tipo
        {
            get { return MelriRa.Infrastructure.Crosscutting.Enum.TipoCte.Normal; }
        }

        public override System.DateTime DataHoraEmissao
        {
            get { return System.DateTime.MinValue; }
        }

        public override long Numero
        {
            // Numero is 0 and ChaveAcesso is empty, so tests like Numero == 0 or
            // string.IsNullOrEmpty(ChaveAcesso) are true for this object.
            get { return 0; }
        }

        public override string ChaveAcesso
        {
            get { return string.Empty; }
        }

        public override MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.OperacaoFiscalDto OperacaoFiscal
        {
            get { return new MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual.OperacaoFiscalDtoNull(); }
        }

        public override string NaturezaOperacao
        {
            get { return string.Empty; }
        }

        public override MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador TipoTomador
        {
            // TipoTomador reports Remetente, the same member PessoaFinanceiro reports further
            // down, while the Tomador person itself is still a null person.
            get { return MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador.Remetente; }
        }

        public override string ProdutoPredominante
        {
            get { return string.Empty; }
        }

        public override decimal ValorCarga
        {
            // Money values are decimal.Zero, so a total summed across a list that includes this
            // object is unchanged; for example 150.00 + 0 + 80.50 stays 230.50.
            get { return decimal.Zero; }
        }

        public override decimal ValorAverbacao
        {
            get { return decimal.Zero; }
        }

        public override MelriRa.Infrastructure.Crosscutting.Enum.OutraCaracteristicaCarga OutraCaracteristicaCarga
        {
            get { return MelriRa.Infrastructure.Crosscutting.Enum.OutraCaracteristicaCarga.CargaGeral; }
        }

        public override System.Collections.Generic.IEnumerable<QuantidadeCargaDto> QuantidadesCarga
        {
            // QuantidadesCarga and Nfes are empty sequences, so code that counts loads or linked
            // invoices gets 0 here.
            get { return System.Linq.Enumerable.Empty<QuantidadeCargaDto>(); }
        }

        public override System.Collections.Generic.IEnumerable<ConhecimentoTransporteEletronicoNfeDto> Nfes
        {
            get { return System.Linq.Enumerable.Empty<ConhecimentoTransporteEletronicoNfeDto>(); }
        }

        public override decimal ValorPrestacaoServico
        {
            get { return decimal.Zero; }
        }

        public override decimal ValorReceber
        {
            get { return decimal.Zero; }
        }

        public override System.Collections.Generic.IEnumerable<ComponenteValorPrestacaoDto> ComponentesValorPrestacao
        {
            get { return System.Linq.Enumerable.Empty<ComponenteValorPrestacaoDto>(); }
        }

        public override decimal ValorTotalTributos
        {
            get { return decimal.Zero; }
        }

        public override ImpostoDto Imposto
        {
            // Imposto, ImpostoReformaTributaria and ImpostoPartilha each return a fresh null
            // object of their own type on every read.
            get { return new ImpostoDtoNull(); }
        }

        public override ImpostoReformaTributariaDto ImpostoReformaTributaria
        {
            get { return new ImpostoReformaTributariaDtoNull(); }
        }

        public override MelriRa.Infrastructure.Crosscutting.Enum.TipoGlobalizado TipoGlobalizado
        {
            // NaoGlobalizado is the member chosen for this object.
            get { return MelriRa.Infrastructure.Crosscutting.Enum.TipoGlobalizado.NaoGlobalizado; }
        }

        public override ImpostoPartilhaDto ImpostoPartilha
        {
            get { return new ImpostoPartilhaDtoNull(); }
        }

        public override string InformacoesAdicionaisInteresseFiscoImposto
        {
            // Rntrc and the tax note are empty strings rather than null, so string operations on
            // them run without guards.
            get { return string.Empty; }
        }

        public override string Rntrc
        {
            get { return string.Empty; }
        }

        public override System.Collections.Generic.IEnumerable<OrdemColetaDto> OrdensColeta
        {
            get { return System.Linq.Enumerable.Empty<OrdemColetaDto>(); }
        }

        public override MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios.MunicipioDto MunicipioInicio
        {
            // The start and end municipalities come from the Infrastructure.Crosscutting
            // namespace, not the Application one, and each read builds a new MunicipioDtoNull.
            get { return new MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios.MunicipioDtoNull(); }
        }

        public override MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios.MunicipioDto MunicipioFim
        {
            get { return new MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios.MunicipioDtoNull(); }
        }

        public override string ObservacoesRetirada
        {
            get { return string.Empty; }
        }

        public override MelriRa.Infrastructure.Crosscutting.Enum.TipoData TipoDataEntrega
        {
            // Delivery reports SemData and SemHorarioDefinido, so the MinValue dates and zero
            // times that follow are paired with types saying no date or hour is set; code that
            // checks the type first can skip those values.
            get { return MelriRa.Infrastructure.Crosscutting.Enum.TipoData.SemData; }
        }

        public override System.DateTime DataEntrega
        {
            get { return System.DateTime.MinValue; }
        }

        public override System.DateTime DataEntregaFinal
        {
            get { return System.DateTime.MinValue; }
        }

        public override MelriRa.Infrastructure.Crosscutting.Enum.TipoHora TipoHoraEntrega
        {
            get { return MelriRa.Infrastructure.Crosscutting.Enum.TipoHora.SemHorarioDefinido; }
        }

        public override System.TimeSpan HoraEntrega
        {
            get { return System.TimeSpan.Zero; }
        }

        public override System.TimeSpan HoraEntregaFinal
        {
            get { return System.TimeSpan.Zero; }
        }

        public override string ChaveAcessoAnulacao
        {
            // All related access keys are empty and DataAnulacao is MinValue, so none of the
            // annulment, complement or substitution links read as set.
            get { return string.Empty; }
        }

        public override System.DateTime DataAnulacao
        {
            get { return System.DateTime.MinValue; }
        }

        public override string ChaveAcessoComplemento
        {
            get { return string.Empty; }
        }

        public override string ChaveAcessoSubstituido
        {
            get { return string.Empty; }
        }

        public override string ChaveAcessoSubstituidoAnulacao
        {
            get { return string.Empty; }
        }

        public override System.Collections.Generic.IEnumerable<string> DocumentosAutorizadosObterXml
        {
            // An empty string sequence, so iterating DocumentosAutorizadosObterXml yields nothing.
            get { return System.Linq.Enumerable.Empty<string>(); }
        }

        /// <summary>
        /// Expression-bodied like IsCteOutrosServicos, reporting Retrato as the print orientation.
        /// </summary>
        public override MelriRa.Infrastructure.Crosscutting.Enum.OrientacaoFolha TipoImpressao =>
            MelriRa.Infrastructure.Crosscutting.Enum.OrientacaoFolha.Retrato;

        public override System.Collections.Generic.IEnumerable<DocumentoAnteriorDto> DocumentosAnteriores
        {
            // DocumentosAnteriores and ServicosMultimodal are empty, so no prior documents or
            // multimodal services are listed.
            get { return System.Linq.Enumerable.Empty<DocumentoAnteriorDto>(); }
        }

        public override System.Collections.Generic.IEnumerable<ServicoMultimodalDto> ServicosMultimodal
        {
            get { return System.Linq.Enumerable.Empty<ServicoMultimodalDto>(); }
        }

        public override string CaracteristicaAdicionalServico
        {
            get { return string.Empty; }
        }

        public override string CaracteristicaAdicionalTransporte
        {
            get { return string.Empty; }
        }

        public override string ObservacoesInteresseContribuinte
        {
            get { return string.Empty; }
        }

        public override string ObservacoesInteresseFisco
        {
            get { return string.Empty; }
        }

        public override System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDto> Historicos
        {
            // Historicos is empty, while the single Historico property above still returns a
            // HistoricoDtoNull object.
            get { return System.Linq.Enumerable.Empty<MelriRa.Application.Main.Dto.Movimentacoes.HistoricoDto>(); }
        }

        public override System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoDto> Parcelas
        {
            // Parcelas is built as a new List on each read instead of Enumerable.Empty; a caller
            // can cast it to List and add to it, but the items are gone on the next read because
            // nothing keeps the list.
            get { return new System.Collections.Generic.List<MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoDto>(); }
        }

        public override System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDto> Contas
        {
            // The sequence is typed on ContaDtoNull but returned as IEnumerable<ContaDto>, which
            // compiles through IEnumerable<out T> covariance since ContaDtoNull converts to
            // ContaDto by reference; FormasPagamento below does the same.
            get { return System.Linq.Enumerable.Empty<MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDtoNull>(); }
        }

        public override MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDto Conta
        {
            // Conta, CentroCusto, PlanoConta and FormaPagamento each return a new null object of
            // their own type on every read.
            get { return new MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDtoNull(); }
        }

        public override MelriRa.Application.Main.Dto.Financeiros.CentrosCusto.CentroCustoDto CentroCusto
        {
            get { return new MelriRa.Application.Main.Dto.Financeiros.CentrosCusto.CentroCustoDtoNull(); }
        }

        public override MelriRa.Application.Main.Dto.Financeiros.PlanosConta.PlanoContaDto PlanoConta
        {
            get { return new MelriRa.Application.Main.Dto.Financeiros.PlanosConta.PlanoContaDtoNull(); }
        }

        public override MelriRa.Application.Main.Dto.Financeiros.Formas.FormaPagamentoDto FormaPagamento
        {
            get { return new MelriRa.Application.Main.Dto.Financeiros.Formas.FormaPagamentoDtoNull(); }
        }

        public override System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Financeiros.Formas.FormaPagamentoDto> FormasPagamento
        {
            get { return System.Linq.Enumerable.Empty<MelriRa.Application.Main.Dto.Financeiros.Formas.FormaPagamentoDtoNull>(); }
        }

        public override MelriRa.Infrastructure.Crosscutting.Enum.TipoFaturamentoCte TipoFaturamento
        {
            // Billing reports Normal and PessoaFinanceiro reports Remetente.
            get { return MelriRa.Infrastructure.Crosscutting.Enum.TipoFaturamentoCte.Normal; }
        }

        public override MelriRa.Infrastructure.Crosscutting.Enum.PessoaFinanceiroCte PessoaFinanceiro
        {
            get { return MelriRa.Infrastructure.Crosscutting.Enum.PessoaFinanceiroCte.Remetente; }
        }

        public override string ObservacoesGerais
        {
            // Like the other free-text fields, ObservacoesGerais is an empty string rather than
            // null.
            get { return string.Empty; }
        }
    }
}
