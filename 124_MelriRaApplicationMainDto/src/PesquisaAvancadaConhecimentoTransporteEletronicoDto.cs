/*
 * Search criteria for CTe records: a situation, a number, a person, a date range, a CTe type and a
 * destination municipality code.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;

namespace MelriRa.Application.Main.Dto
{
    public class PesquisaAvancadaConhecimentoTransporteEletronicoDto : InformacaoBaseDto
    {
        private CodigoDescricaoDto _situacao = new CodigoDescricaoDto();
        private string _numero = string.Empty;
        /// <summary>
        /// Starts as PessoaDtoNull, so a new instance has a person placeholder instead of null.
        /// </summary>
        private PessoaDto _pessoa = new PessoaDtoNull();
        public CodigoDescricaoDto Situacao
        {
            get => _situacao;
            set => _situacao = value;
        }
        public string Numero
        {
            get => _numero;
            set => _numero = value;
        }
        public PessoaDto Pessoa
        {
            get => _pessoa;
            set => _pessoa = value;
        }
        /// <summary>
        /// Both dates start at DateTime.MinValue, and nothing here checks that DataInicial precedes
        /// DataFinal.
        /// </summary>
        public DateTime DataInicial { get; set; } = DateTime.MinValue;
        public DateTime DataFinal { get; set; } = DateTime.MinValue;
        public TipoCTePesquisa TipoCTe { get; set; }
        /// <summary>
        /// Stays 0 unless assigned.
        /// </summary>
        public int CodigoIbgeMunicipioDestino { get; set; }
    }
}
