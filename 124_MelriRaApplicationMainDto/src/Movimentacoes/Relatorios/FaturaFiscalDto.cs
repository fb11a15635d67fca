/*
 * Holds the data for a fiscal invoice report: the issuing company, the other party, the item lines
 * and the invoice number and note. Every reference member starts non-null: people default to
 * PessoaDtoNull instances, items to an empty sequence and strings to empty.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Relatorios
{
    public class FaturaFiscalDto
    {
        private PessoaDto _Empresa = new PessoaDtoNull();
        public virtual PessoaDto Empresa { get => _Empresa; set => _Empresa = value; }

        private PessoaDto _Pessoa = new PessoaDtoNull();
        public virtual PessoaDto Pessoa { get => _Pessoa; set => _Pessoa = value; }

        /// <summary>
        /// Starts as an empty sequence, so enumerating Itens on a new instance yields nothing
        /// rather than throwing.
        /// </summary>
        private IEnumerable<ItemFaturaFiscalDto> _Itens = Enumerable.Empty<ItemFaturaFiscalDto>();
        public IEnumerable<ItemFaturaFiscalDto> Itens { get => _Itens; set => _Itens = value; }

        public long Numero { get; set; } = 0;

        private String _Observacao = String.Empty;
        public string Observacao { get => _Observacao; set => _Observacao = value; }
    }

    public class ItemFaturaFiscalDto
    {
        private String _Descricao = String.Empty;
        public virtual String Descricao { get => _Descricao; set => _Descricao = value; }

        private String _Codigo = string.Empty;
        public virtual String Codigo { get => _Codigo; set => _Codigo = value; }

        public virtual decimal TotalLiquido { get; set; } = 0;
    }
}
