/*
 * Describes an internal transfer between physical stocks: the Origem and Destino stocks, the
 * candidate EstoquesFisicos, the moved Itens (each with origin and destination quantities), the
 * Colaborador and a free-text Observacao. Every field starts as an empty sequence, an empty string
 * or a ...DtoNull instance, so a freshly built object returns no null from any getter; only a
 * caller assigning null can make one appear.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Industrias.EstoquesFisico
{
    public class EstoqueFisicoMovimentacaoInternaDto
    {
        public IEnumerable<EstoqueFisicoDto> EstoquesFisicos
        {
            get
            {
                return _EstoquesFisicos;
            }
            set
            {
                _EstoquesFisicos = value;
            }
        }
        /// <summary>
        /// IEnumerable&lt;T&gt; is covariant, so an empty sequence of the EstoqueFisicoDtoNull
        /// subtype can serve as the default for a sequence of EstoqueFisicoDto.
        /// </summary>
        private IEnumerable<EstoqueFisicoDto> _EstoquesFisicos = Enumerable.Empty<EstoqueFisicoDtoNull>();

        public EstoqueFisicoDto Destino
        {
            get
            {
                return _Destino;
            }
            set
            {
                _Destino = value;
            }
        }
        /// <summary>
        /// Origem and Destino each get their own placeholder instance, so by default they are never
        /// the same object.
        /// </summary>
        private EstoqueFisicoDto _Destino = new EstoqueFisicoDtoNull();

        public EstoqueFisicoDto Origem
        {
            get
            {
                return _Origem;
            }
            set
            {
                _Origem = value;
            }
        }
        private EstoqueFisicoDto _Origem = new EstoqueFisicoDtoNull();

        public IEnumerable<EstoqueFisicoMovimentacaoInternaItemDto> Itens
        {
            get
            {
                return _Itens;
            }
            set
            {
                _Itens = value;
            }
        }
        private IEnumerable<EstoqueFisicoMovimentacaoInternaItemDto> _Itens = Enumerable.Empty<EstoqueFisicoMovimentacaoInternaItemDto>();

        public PessoaDto Colaborador
        {
            get
            {
                return _Colaborador;
            }
            set
            {
                _Colaborador = value;
            }
        }
        private PessoaDto _Colaborador = new PessoaDtoNull();

        public string Observacao
        {
            get
            {
                return _Observacao;
            }
            set
            {
                _Observacao = value;
            }
        }
        private string _Observacao = string.Empty;
    }
}
