/*
 * Projects a Comissao into a ComissaoDto. The fields every commission shares are filled first,
 * then the fields of the specific commission kind. A null Comissao becomes a ComissaoDtoNull, and
 * a null or empty list becomes an empty sequence typed as ComissaoDtoNull.
 */
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Comissoes;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.Comissoes
{
    public static class ComissaoProjection
    {
        public static ComissaoDto ProjectedAsDto(this Comissao comissao)
        {
            if (comissao.IsNull())
                return new ComissaoDtoNull();

            var dto = (ComissaoDto)EntityProjection.ProjectedAsDto(new ComissaoDto
            {
                BaseCalculo = comissao.Valor >= 0 ? comissao.BaseCalculo : comissao.BaseCalculo * -1,
                Percentual = comissao.PercentualComissao,
                Pessoa = comissao.Pessoa.ProjectedPessoaHistoricoAsDto(),
                Situacao = comissao.Situacao,
                Colaborador = comissao.Colaborador.ProjectedPessoaHistoricoAsDto(),
                Valor = comissao.Valor,
                Empresa = comissao.Empresa.ProjectedPessoaHistoricoAsDto(),
                AbatimentoComissao = comissao.AbatimentoComissao,
            }, comissao);

            comissao.ToDo<ComissaoTotalMovimentacao>(x =>
            {
                dto.TipoComissao = new TotalVenda().ProjectedAsDto();
                dto.MovimentacaoReferencia = x.MovimentacaoReferencia.ToStringEmptyWhenDefault();
                dto.DocumentoReferencia = x.NumeroDocumento.ToString().ToStringEmptyWhenNull();
            });

            comissao.ToDo<ComissaoParcelaRecebida>(x =>
            {
                dto.TipoComissao = new ParcelaRecebida().ProjectedAsDto();
                dto.ReceberReferencia = x.ReceberReferencia.ToStringEmptyWhenDefault();
                dto.DocumentoReferencia = x.Documento.ToStringEmptyWhenNull();
            });

            return dto;
        }

        public static System.Collections.Generic.IEnumerable<ComissaoDto> ProjectedAsCollection(
            this System.Collections.Generic.IEnumerable<Comissao> listaComissao)
        {
            var lista = listaComissao.ToListEmptyWhenNull();

            // The list is built once and the Select runs over it, so the source is enumerated only
            // one time.
            return lista.Any()
                ? lista.Select(ProjectedAsDto)
                : System.Linq.Enumerable.Empty<ComissaoDtoNull>();
        }
    }
}
