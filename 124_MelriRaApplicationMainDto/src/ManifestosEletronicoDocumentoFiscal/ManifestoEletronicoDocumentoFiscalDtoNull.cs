/*
 * Represents an absent manifest: a subclass of ManifestoEletronicoDocumentoFiscalDto whose
 * overrides return empty strings, zeros, DateTime.MinValue, empty sequences or the matching Null
 * objects, so callers can read any property without null checks. Nearly every property is a
 * read-only expression body evaluated on each read, so object-valued ones hand back a fresh
 * instance every time rather than a shared one. Pagamentos is the only member with state, a
 * settable field that starts as an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    public class ManifestoEletronicoDocumentoFiscalDtoNull : ManifestoEletronicoDocumentoFiscalDto
    {
        #region Propriedades

        public override string InformacoesDocumentosReferenciados => String.Empty;

        /// <summary>
        /// The getter builds a new ProdutoPredominanteDtoNull on each call, so two reads never
        /// return the same reference.
        /// </summary>
        public override ProdutoPredominanteDto ProdutoPredominante
        {
            get { return new ProdutoPredominanteDtoNull(); }
        }

        public override PessoaDto Empresa => new PessoaDtoNull();

        public override string ChaveAcesso => String.Empty;

        public override TimeSpan Versao => TimeSpan.Zero;

        public override string Id => String.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override string ToText => String.Empty;

        /// <summary>
        /// Unlike the numeric members further down, this returns 1 rather than 0; TipoTransportador
        /// does the same.
        /// </summary>
        public override int TipoEmitente => 1;

        public override int TipoTransportador => 1;

        public override long Numero => 0;

        public override UFDto UFInicial => new UFDtoNull();

        public override UFDto UFFinal => new UFDtoNull();

        public override SequenciaMovimentacaoDto Sequencia => new SequenciaMovimentacaoDtoNull();

        public override DateTime DataHoraEmissao => DateTime.MinValue;

        public override DateTime DataHoraInicioViagem => DateTime.MinValue;

        public override decimal ValorCarga => 0;

        public override decimal TotalPesoBruto => 0;

        public override string UnidadePesoBruto => string.Empty;

        public override IEnumerable<string> LacresMDFe => Enumerable.Empty<string>();

        /// <summary>
        /// Enumerable.Empty&lt;MunicipioDtoNull&gt;() is accepted as
        /// IEnumerable&lt;MunicipioDto&gt; through IEnumerable&lt;T&gt; covariance, which compiles
        /// only because MunicipioDtoNull derives from MunicipioDto; the sequence is empty either
        /// way, and Historicos works the same way with HistoricoDtoNull.
        /// </summary>
        public override IEnumerable<MunicipioDto> MunicipiosCarregamento =>
            Enumerable.Empty<MunicipioDtoNull>();

        public override IEnumerable<PercursoDto> Percursos => Enumerable.Empty<PercursoDto>();

        public override string Rntrc => String.Empty;

        public override IEnumerable<ContaFreteDto> ContasFrete => Enumerable.Empty<ContaFreteDto>();

        public override CategoriaCombinacaoVeicular CategoriaCombinacaoVeicular =>
            CategoriaCombinacaoVeicular.NaoVeiculoSemReboque;

        public override TipoOperacao TipoOperacao =>
            TipoOperacao.TransporteProprio;

        public override IEnumerable<ValePedagioDto> ValesPedagio => Enumerable.Empty<ValePedagioDto>();

        public override IEnumerable<ContratanteDto> Contratantes => Enumerable.Empty<ContratanteDto>();

        public override ProprietarioVeiculoDto ProprietarioVeiculo =>
            new ProprietarioVeiculoDtoNull();

        public override VeiculoDto Veiculo => new VeiculoDtoNull();

        public override IEnumerable<CondutorDto> Condutores => Enumerable.Empty<CondutorDto>();

        public override IEnumerable<ReboqueDto> Reboques => Enumerable.Empty<ReboqueDto>();

        public override IEnumerable<String> Lacres => Enumerable.Empty<String>();

        public override IEnumerable<DescarregamentoDto> MunicipiosDescarregamento =>
            Enumerable.Empty<DescarregamentoDto>();

        public override IEnumerable<SeguroDto> Seguros => Enumerable.Empty<SeguroDto>();

        public override String InformacoesAdicionais => String.Empty;

        public override String InformacoesComplementares => String.Empty;

        public override IEnumerable<string> DocumentosAutorizadosObterXml => Enumerable.Empty<string>();

        public override IEnumerable<string> DocumentosReferenciados => Enumerable.Empty<string>();

        /// <summary>
        /// Returns a new instance of the base SituacaoMovimentacaoDto rather than a Null variant,
        /// so its members carry whatever defaults that class sets.
        /// </summary>
        public override SituacaoMovimentacaoDto Situacao => new SituacaoMovimentacaoDto();

        public override IEnumerable<SituacaoMovimentacaoDto> SituacoesDisponiveis => Enumerable.Empty<SituacaoMovimentacaoDto>();

        public override IEnumerable<HistoricoDto> Historicos => Enumerable.Empty<HistoricoDtoNull>();

        public override HistoricoDto Historico => new HistoricoDtoNull();

        /// <summary>
        /// Backing field that lets Pagamentos be assigned, unlike every other member here; it
        /// starts as an empty sequence.
        /// </summary>
        private IEnumerable<PagamentoMdfeDto> _pagamentos = Enumerable.Empty<PagamentoMdfeDto>();

        public override IEnumerable<PagamentoMdfeDto> Pagamentos
        {
            get { return _pagamentos; }
            // The value is stored as given, so assigning null makes later reads return null.
            set { _pagamentos = value; }
        }
    
        /// <summary>
        /// Computed from the current clock on every read: a read at 10:00 yields 10:00 thirty days
        /// later, and two reads one second apart differ by one second.
        /// </summary>
        public override DateTime DataFimViagem => DateTime.Now.AddDays(30);

        public override String DestinatarioDocumento => String.Empty;

        public override int NumeroEixosVeiculoTracao => 0;

        public override int NumeroEixosReboque => 0;

        public override int DistanciaPercorridaKm => 0;

        public override bool IndicadorOperacaoTransporteAltoDesempenho => false;

        public override bool RetornoVazio => false;

        public override bool ComposicaoVeicular => false;

        #endregion
    }
}
