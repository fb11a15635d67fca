/*
 * Search criteria for movements: code-description choices for origin, situation, StatusDavOs and
 * number search type, plus a person, a segmentation type, a number, a series, a date range, an
 * ordering and a seller flag. Every reference-type field starts as a new CodigoDescricaoDto, a
 * Null subtype or an empty string, so a freshly built instance carries no null criteria. The class
 * holds values only and does no checking of its own.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Ordenacoes;
using System;

namespace MelriRa.Application.Main.Dto
{
    public class PesquisaAvancadaMovimentacaoDto : InformacaoBaseDto
    {
        private CodigoDescricaoDto _origem = new CodigoDescricaoDto();
        private CodigoDescricaoDto _situacao = new CodigoDescricaoDto();
        private CodigoDescricaoDto _statusDavOs = new CodigoDescricaoDto();
        /// <summary>
        /// Being a CodigoDescricaoDto, how the number is searched depends on the code the caller
        /// stores here.
        /// </summary>
        private CodigoDescricaoDto _tipoBuscaNumero = new CodigoDescricaoDto();
        private PessoaDto _pessoaDto = new PessoaDtoNull();
        private TipoSegmentacaoDto _tipoSegmentacao = new TipoSegmentacaoDtoNull();
        private string _numero = string.Empty;
        private string _serie = string.Empty;
        /// <summary>
        /// Both dates start at DateTime.MinValue, as in the CTe search DTO.
        /// </summary>
        public DateTime DataInicial { get; set; } = DateTime.MinValue;
        public DateTime DataFinal { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Starts as OrdenacaoDtoNull, so a new instance carries no concrete ordering.
        /// </summary>
        private OrdenacaoDto _ordenacao = new OrdenacaoDtoNull();

        public CodigoDescricaoDto Origem
        {
            get => _origem;
            set => _origem = value;
        }

        public CodigoDescricaoDto Situacao
        {
            get => _situacao;
            set => _situacao = value;
        }

        public CodigoDescricaoDto StatusDavOs
        {
            get => _statusDavOs;
            set => _statusDavOs = value;
        }

        public CodigoDescricaoDto TipoBuscaNumero
        {
            get => _tipoBuscaNumero;
            set => _tipoBuscaNumero = value;
        }

        public PessoaDto PessoaDto
        {
            get => _pessoaDto;
            set => _pessoaDto = value;
        }

        public TipoSegmentacaoDto TipoSegmentacao
        {
            get => _tipoSegmentacao;
            set => _tipoSegmentacao = value;
        }

        public string Numero
        {
            get => _numero;
            set => _numero = value;
        }

        /// <summary>
        /// Kept separate from Numero; both start empty.
        /// </summary>
        public string Serie
        {
            get => _serie;
            set => _serie = value;
        }

        public OrdenacaoDto Ordenacao
        {
            get => _ordenacao;
            set => _ordenacao = value;
        }

        /// <summary>
        /// Defaults to false, so a new search does not filter by seller unless set.
        /// </summary>
        public bool FiltrarPorVendedor { get; set; }

    }
}
