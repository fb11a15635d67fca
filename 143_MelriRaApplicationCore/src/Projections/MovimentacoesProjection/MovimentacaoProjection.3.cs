namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    using MelriRa.Application.Core.Projections.AuxiliaresProjection;
    using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.StatusDavOs;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System.Collections.Generic;
    using System.Linq;

    public static partial class MovimentacaoProjection
    {
        public static MovimentacaoGestaoEmpresarialDto ProjectedAsGestaoEmpresarialDto(this Movimentacao movimentacao)
        {
            // A null movimentacao yields a default-constructed DTO instead of null, so callers can
            // read fields without their own null check.
            if (HelperObject.IsNull(movimentacao))
            {
                return new MovimentacaoGestaoEmpresarialDto();
            }

            // PessoaTipoCadastroToText maps FisicaHistorico or ConsumidorHistorico to "Física" and
            // JuridicaHistorico or EmpresaHistorico to "Jurídica"; any other person type falls
            // through to "Estrangeira". The address fields use null-conditional access, so a
            // missing EnderecoPrincipal, Municipio or Uf leaves that field null rather than
            // throwing.
            var movimentacaoDto = new MovimentacaoGestaoEmpresarialDto
            {
                Numero = movimentacao.Numero,
                Tipo = movimentacao.Tipo,
                Situacao = movimentacao.Situacao.ProjectedAsDto(),
                DataHoraEmissao = movimentacao.DataHoraEmissao,
                PessoaNome = movimentacao.Pessoa.Nome.ToStringEmptyWhenNull(),
                PessoaNomeFantasia = movimentacao.Pessoa.To<JuridicaHistorico>()?.NomeFantasia.ToStringEmptyWhenNull(),
                PessoaCpfCnpjFormatado = movimentacao.Pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                PessoaTipoCadastroToText = movimentacao.Pessoa.Is<FisicaHistorico>() || movimentacao.Pessoa.Is<ConsumidorHistorico>() ? "Física" : movimentacao.Pessoa.Is<JuridicaHistorico>() || movimentacao.Pessoa.Is<EmpresaHistorico>() ? "Jurídica" : "Estrangeira",
                PessoaMunicipio = movimentacao.Pessoa.EnderecoPrincipal?.Municipio?.Nome.ToStringEmptyWhenNull(),
                PessoaBairro = movimentacao.Pessoa.EnderecoPrincipal?.Bairro.ToStringEmptyWhenNull(),
                PessoaUf = movimentacao.Pessoa.EnderecoPrincipal?.Municipio?.Uf?.Sigla.ToStringEmptyWhenNull(),
                TotalDescontoAplicado = movimentacao.TotalDescontoAplicado,
                TotalOutrasDespesas = movimentacao.TotalOutrasDespesasAplicado,
                TotalProdutos = movimentacao.TotalProdutos,
                TotalServicos = movimentacao.TotalServicos,
                Total = movimentacao.Total,
                Historicos = movimentacao.Historicos.ProjectAsCollectionDto(),
                OrigemMobile = movimentacao.OrigemMobile,
                OrigemPedirMenu = movimentacao.OrigemPedirMenu,
                Itens = movimentacao.Itens.ProjectedAsGestaoEmpresarialCollectionDto(),
                Autorizacoes = movimentacao.Autorizacoes.ProjectedAsCollectionDto()
            };

            movimentacao.ToDo<CupomFiscal>(cf =>
            {
                movimentacaoDto.NumeroEcf = cf.NumeroSequencialEcf;
            });

            // Copies the fiscal tax totals (ICMS, IBS/CBS, PIS, COFINS, ISS base) that the shared
            // initializer does not carry.
            movimentacao.ToDo<DocumentoFiscal>(documentoFiscal =>
            {
                movimentacaoDto.Modelo = documentoFiscal.Modelo.Modelo.ToStringEmptyWhenNull();
                movimentacaoDto.Serie = documentoFiscal.Serie.ToStringEmptyWhenNull();
                movimentacaoDto.TotalBaseCalculoIcms = documentoFiscal.TotalBaseCalculoIcms;
                movimentacaoDto.TotalBaseCalculoIbsCbs = documentoFiscal.TotalBaseCalculoIbsCbs;
                movimentacaoDto.TotalIcms = documentoFiscal.TotalIcms;
                movimentacaoDto.TotalIbs = documentoFiscal.TotalIbs;
                movimentacaoDto.TotalCbs = documentoFiscal.TotalCbs;
                movimentacaoDto.TotalPisProdutos = documentoFiscal.TotalPisProdutos;
                movimentacaoDto.TotalPisServicos = documentoFiscal.TotalPisServicos;
                movimentacaoDto.TotalCofinsProdutos = documentoFiscal.TotalCofinsProdutos;
                movimentacaoDto.TotalCofinsServicos = documentoFiscal.TotalCofinsServicos;
                movimentacaoDto.TotalBaseCalculoIss = documentoFiscal.TotalBaseCalculoIss;
            });

            // ChaveAcesso is written by this block and by the three that follow. When more than
            // one applies, the last one in this order wins: NotaFiscalCompra,
            // DocumentoFiscalEletronico, NotaFiscalServico, CupomFiscalEletronico.
            movimentacao.ToDo<NotaFiscalCompra>(notaCompra =>
            {
                movimentacaoDto.ChaveAcesso = notaCompra.ChaveAcesso.ToStringEmptyWhenNull();
            });

            movimentacao.ToDo<DocumentoFiscalEletronico>(documentoFiscalEletronico =>
            {
                movimentacaoDto.ChaveAcesso = documentoFiscalEletronico.ChaveAcesso.ToStringEmptyWhenNull();
                movimentacaoDto.TotalImpostoImportacao = documentoFiscalEletronico.TotalImpostoImportacao;
                movimentacaoDto.TotalAproximadoDosImpostos = documentoFiscalEletronico.TotalAproximadoImpostos;
            });

            movimentacao.ToDo<NotaFiscalServico>(notaFiscalServico =>
            {
                movimentacaoDto.ChaveAcesso = notaFiscalServico.ChaveAcesso.ToStringEmptyWhenNull();
            });

            movimentacao.ToDo<CupomFiscalEletronico>(cfe =>
            {
                movimentacaoDto.ChaveAcesso = cfe.ChaveAcesso.ToStringEmptyWhenNull();
            });

            // Sets DataHoraEntradaSaida from the delivery departure time. The NotaFiscal block
            // below replaces it when it also applies.
            movimentacao.ToDo<DocumentoAuxiliarVendaDelivery>(documentoAuxiliarVenda =>
            {
                movimentacaoDto.DataHoraEntradaSaida = documentoAuxiliarVenda.DataHoraSaida;
            });

            movimentacao.ToDo<NotaFiscal>(notaFiscal =>
            {
                movimentacaoDto.DadosAdicionais = notaFiscal.DadosAdicionais.ToStringEmptyWhenNull();
                movimentacaoDto.DataHoraEntradaSaida = notaFiscal.DataHoraEntradaSaida;
                // A null Veiculo, null Placa or empty Placa gives an empty string. Otherwise the
                // text is "placa - UF sigla", for example a plate ABC1D23 registered in SP becomes
                // "ABC1D23 - SP".
                movimentacaoDto.VeiculoToText = notaFiscal.Veiculo?.Placa?.IsNullOrEmpty() ?? true ? string.Empty : $"{notaFiscal.Veiculo.Placa} - {notaFiscal.Veiculo.Uf.Sigla}";
            });

            movimentacao.ToDo<NotaFiscalManual>(notaManual =>
            {
                // When the manual note has no NaturezaOperacao, the description is taken from the
                // NaturezasOperacao.Dados entry whose Codigo is 23.
                movimentacaoDto.NaturezaOperacaoDescricao = notaManual.NaturezaOperacao.IsNotNull() ? (notaManual.NaturezaOperacao?.Descricao.ToStringEmptyWhenNull() ?? string.Empty) : NaturezasOperacao.Dados.FirstOrDefault(x => x.Codigo == 23L).Descricao.ToStringEmptyWhenNull();
            });

            // Runs after the NotaFiscalManual block. For a movimentacao that both callbacks
            // receive, this value replaces the one set above, and a missing NaturezaOperacao
            // yields an empty string.
            movimentacao.ToDo<NotaFiscal>(notaFiscal =>
            {
                movimentacaoDto.NaturezaOperacaoDescricao = notaFiscal.NaturezaOperacao?.Descricao.ToStringEmptyWhenNull() ?? string.Empty;
            });

            movimentacao.ToDo<IMovimentacaoVendedor>(movimentacaoVendedor =>
            {
                movimentacaoDto.VendedorResponsavel = movimentacaoVendedor.Vendedor?.Nome.ToStringEmptyWhenNull();
            });

            movimentacao.ToDo<IMovimentacaoTecnico>(movimentacaoTecnico =>
            {
                movimentacaoDto.TecnicoResponsavel = movimentacaoTecnico.Tecnico?.Nome.ToStringEmptyWhenNull();
            });

            // Observacao is written here, again by DocumentoAuxiliar and last by RegistroVenda.
            // The RegistroVenda block copies it without ToStringEmptyWhenNull, so a null there
            // stays null.
            movimentacao.ToDo<PreVenda>(preVenda =>
            {
                movimentacaoDto.Observacao = preVenda.Observacao.ToStringEmptyWhenNull();
            });

            // Supplies the freight, insurance, IPI, tax-substitution and ISS totals. TotalFrete is
            // overwritten by RegistroVenda.Frete further down when that block also applies.
            movimentacao.ToDo<DocumentoAuxiliar>(documentoAuxiliar =>
            {
                movimentacaoDto.TotalFrete = documentoAuxiliar.TotalFrete;
                movimentacaoDto.TotalSeguro = documentoAuxiliar.TotalSeguro;
                movimentacaoDto.TotalIpi = documentoAuxiliar.TotalIpi;
                movimentacaoDto.TotalBaseCalculoSubstituicaoTributaria = documentoAuxiliar.TotalBaseCalculoSubstituicaoTributaria;
                movimentacaoDto.TotalSubstituicaoTributaria = documentoAuxiliar.TotalSubstituicaoTributaria;
                movimentacaoDto.TotalIss = documentoAuxiliar.TotalIss;
                movimentacaoDto.Observacao = documentoAuxiliar.Observacao.ToStringEmptyWhenNull();
            });

            // The change amount comes from ObterValorTroco on the payment interface, not from a
            // stored field.
            movimentacao.ToDo<IMovimentacaoPagamento>(x =>
            {
                movimentacaoDto.Troco = x.ObterValorTroco();
            });

            movimentacao.ToDo<IMovimentacaoPedidoMobile>(x =>
            {
                movimentacaoDto.IsVendaMobile = x.IsVendaMobile;
            });

            // Service-order objects are projected with their own collection projection. The status
            // description stays null when the status or its inner Status is missing.
            movimentacao.ToDo<DocumentoAuxiliarVendaOrdemServico>(documentoAuxiliarVendaOrdemServico =>
            {
                movimentacaoDto.Objetos = documentoAuxiliarVendaOrdemServico.Objetos.ProjectedAsGestaoEmpresarialCollectionDto();
                movimentacaoDto.TipoStatusDocumentoAuxiliarOrdemServicoDescricao = documentoAuxiliarVendaOrdemServico.StatusDocumentoAuxiliarOrdemServico?.Status?.Descricao.ToStringEmptyWhenNull();
            });

            // Installments come from PagamentoRecebimento.Parcelas, and the payment summary text
            // is built by ObterDescricaoFormaPagamento on the same object.
            movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(movimentacaoPagamentoRecebimento =>
            {
                movimentacaoDto.PagamentosRecebimentos = movimentacaoPagamentoRecebimento.PagamentoRecebimento.Parcelas.ProjectedAsGestaoEmpresarialCollectionDto();
                movimentacaoDto.ResumoFormaPagamentoToText = movimentacaoPagamentoRecebimento.PagamentoRecebimento.ObterDescricaoFormaPagamento();
            });

            movimentacao.ToDo<RegistroVenda>(registroVenda =>
            {
                movimentacaoDto.Observacao = registroVenda.Observacao;
                movimentacaoDto.TotalFrete = registroVenda.Frete;
            });

            movimentacao.ToDo<NotaFiscalConsumidorEletronica>(nfce =>
            {
                movimentacaoDto.MovimentacaoItemFinanceiro = nfce.MovimentacaoItemFinanceiro;
            });

            return movimentacaoDto;
        }

        /// <summary>
        /// Projects each movimentacao to its base DTO through ProjectedAsBaseDto and never returns
        /// null.
        /// </summary>
        public static IEnumerable<MovimentacaoBaseDto> ProjectedAsCollectionBaseDto(this IEnumerable<Movimentacao> movimentacoes)
        {
            // Materialises the input once through ToListEmptyWhenNull, so the Any check below and
            // the later Select read the same list.
            var movimentacoesList = movimentacoes.ToListEmptyWhenNull();
            if (movimentacoesList.Any())
            {
                // Select is lazy. ProjectedAsBaseDto runs each time the returned sequence is
                // enumerated, not at this point.
                return movimentacoesList.Select(ProjectedAsBaseDto);
            }
            // The empty result is a list of MovimentacaoDtoNull returned as
            // IEnumerable<MovimentacaoBaseDto>, which compiles through IEnumerable<T> covariance.
            // Callers see an empty sequence whose runtime type is a List<MovimentacaoDtoNull>.
            IEnumerable<MovimentacaoBaseDto> movimentacaoBase = new List<MovimentacaoDtoNull>();
            return movimentacaoBase;
        }
    }
}
