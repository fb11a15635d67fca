/*
 * Null object for a rental: the overridden getters return zero, MinValue, empty strings or empty
 * sequences, whatever has been assigned. EmpresaReferencia, Anexos, AnexosExluidos and
 * ObjetoLocacao are not overridden, so they still return the stored values.
 */
using MelriRa.Application.Main.Dto.Cadastros.Objetos;

using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Cadastros.Locacoes
{
    using System;

    public class LocacaoDtoNull : LocacaoDto
    {
        public override DateTime DataInicialLocacao => DateTime.MinValue;
        public override DateTime DataFinalLocacao => DateTime.MinValue;
        /// <summary>
        /// Like Pessoa and SituacaoLocacao, this creates a new instance on each read, so two reads
        /// never give the same object.
        /// </summary>
        public override ProdutoServicoEmpresaDto ProdutoServico => new ProdutoServicoEmpresaDtoNull();
        public override decimal PrecoUnitario => decimal.Zero;
        public override long NumeroLocacao => 0;
        public override decimal TotalPrePagamento => decimal.Zero;
        public override decimal TotalDescontoJaAplicado => decimal.Zero;
        public override string ObjetoReferencia => string.Empty;
        public override PessoaDto Pessoa => new PessoaDtoNull();
        public override string Observacao => string.Empty;
        public override SituacaoLocacaoDto SituacaoLocacao => new SituacaoLocacaoDto();
        public override IEnumerable<HistoricoLocacaoDto> HistoricoLocacao => Enumerable.Empty<HistoricoLocacaoDto>();
        public override long DavOsGerado => 0;
        public override string DavOsReferencia => string.Empty;
        public override string Usuario => string.Empty;
    }
}
