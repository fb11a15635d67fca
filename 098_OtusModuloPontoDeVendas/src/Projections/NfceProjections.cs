/*
 * Turns point-of-sale data into a new MovimentacaoDto of type Nfce.
 * ProjectedPreDocumentoAsMovimentacaoDto builds the DTO field by field from a PreDocumentoFiscal,
 * its payment installments, its payment items and an md5 string, and uses null-object DTOs for
 * optional parts that are absent. ProjectedPreVendaDavMovimentacaoDto wraps an existing
 * MovimentacaoDto as a single referenced movement and pays its total with one cash item. Both
 * methods stamp the emission and entry/exit times with DateTime.Now. Both assign Itens as a
 * deferred LINQ Select, so the per-item fields are only set when that sequence is enumerated, and
 * again on each later enumeration.
 */
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Modulo.PontoDeVendas.Aggregates;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.PontoDeVendas.Projections
{
    public static class NfceProjections
    {
        public static MovimentacaoDto ProjectedPreDocumentoAsMovimentacaoDto(this PreDocumentoFiscal documento, IPagamentoRecebimento recebimento, IEnumerable<ItemPagamento> itensPagamentos, string md5)
        {
            // Builds a comma-separated list of "type: number" entries, with each number padded to
            // 13 digits. For two references numbered 42 and 7 the first pass gives "T1:
            // 0000000000042", because the empty separator and Trim drop the leading space. The
            // second pass appends ", T2: 0000000000007".
            var observacaoDoc = string.Empty;

            // The referenced movements are materialized once, so the observation loop and the DTO
            // collection below read the same list.
            var movimentacoesReferenciadas = documento.MovimentacoesReferenciadas.ToListEmptyWhenNull();

            foreach (var item in movimentacoesReferenciadas)
            {
                string virgula = observacaoDoc.Trim().Length == 0 ? string.Empty : ",";

                observacaoDoc += string.Format("{0} {1}: {2:0000000000000}", virgula, MovimentacaoReferenciadaProjection.ObterTipoMovimentacao(item), item.Numero).Trim();
            }

            var indicadorPresencaComprador = CodigoDescricaoProjection.ProjectedAsDto(documento.IndicadorPresencaComprador);

            IntermediadorTransacaoDto intermediadorTransacao;
            // The second clause alone decides the branch. Only OperacaoIntermediada gets a
            // populated intermediary, and every other value, NaoInformaIntermediador included,
            // gets the null-object DTO.
            if (documento.IndicadorIntermediadorTransacao == IndicadorIntermediador.NaoInformaIntermediador ||
                documento.IndicadorIntermediadorTransacao != IndicadorIntermediador.OperacaoIntermediada)
                intermediadorTransacao = new IntermediadorTransacaoDtoNull();
            else
            {
                intermediadorTransacao = new IntermediadorTransacaoDto();
                intermediadorTransacao.Cnpj = documento.CnpjIntermediadorTransacao.ToStringEmptyWhenNull().RemoveCaracteresAlfanumerico();
                intermediadorTransacao.Identificador = documento.IdentificaoIntermediadorTransacao.ToStringEmptyWhenNull();
            }

            OperacaoComEntregaDomicilioDto entregaDomicilio;
            // When PossuiEntregaDomicilio is true, OperacaoComEntregaDomicilio must be non-null,
            // because its members are read directly below.
            if (!documento.PossuiEntregaDomicilio)
                entregaDomicilio = new OperacaoComEntregaDomicilioDtoNull();
            else
            {
                entregaDomicilio = new OperacaoComEntregaDomicilioDto();
                entregaDomicilio.CpfEntregador = documento.OperacaoComEntregaDomicilio.Cpf.ToStringEmptyWhenNull().ApenasNumeros();
                entregaDomicilio.NomeEntregador = documento.OperacaoComEntregaDomicilio.NomeEntregador.ToStringEmptyWhenNull();
                entregaDomicilio.Endereco = EnderecoProjection.ProjectedAsDto(documento.OperacaoComEntregaDomicilio.Endereco);
            }

            // recebimento must be non-null because its Parcelas are read. A missing seller or
            // convenio becomes PessoaDtoNull, a missing freight modality gives TotalFrete 0, and a
            // missing PBM result gives empty operator and authorization strings. The two
            // DateTime.Now reads are separate calls.
            var movimentacaoDto = new MovimentacaoDto()
            {
                Id = documento.Id.ToString(),
                Versao = documento.VersaoMovimentacao,
                Numero = documento.Numero,
                DataHoraEmissao = DateTime.Now,
                DataHoraEntradaSaida = DateTime.Now,
                Pessoa = PessoaProjection.ProjectedAsDto(documento.Pessoa),
                Empresa = PessoaProjection.ProjectedAsDto(documento.Empresa),
                MovimentacoesReferenciadas = MovimentacaoReferenciadaProjection.ProjectedAsCollectionDto(movimentacoesReferenciadas),
                Observacao = documento.Observacao,
                ObservacaoDocumentoImportado = observacaoDoc,
                PagamentosRecebimentos = PagamentoRecebimentoProjection.ProjectedAsCollectionDto(recebimento.Parcelas).ToList(),
                ItensPagamentos = ItemPagamentoProjection.ProjectedAsCollectionDto(itensPagamentos),
                Troco = documento.Troco,
                TotalDescontoAplicado = documento.Desconto,
                TotalOutrasDespesas = documento.OutrasDespesas,
                VendedorResponsavel = documento.Vendedor?.PessoaHistorico.ProjectedPessoaHistoricoAsDto() ?? new MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull(),
                Md5 = md5,
                Tipo = MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Nfce,
                Convenio = documento.Convenio?.PessoaDto ?? new MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull(),
                ModalidadeFrete = CodigoDescricaoProjection.ProjectedAsDto(documento.ModalidadeFrete),
                TotalFrete = documento.ModalidadeFrete?.Valor ?? 0,
                IndicadorPresencaComprador = indicadorPresencaComprador,
                IntermediadorTransacao = intermediadorTransacao,
                OperacaoComEntregaDomicilio = entregaDomicilio,
                UtilizouCashback = documento.UtilizouCashback,
                ValorCashbackUtilizado = documento.ValorCashbackUtilizado,
                NumeroPdvScanntech = documento.NumeroPdvScanntech,
                ComissaoSubsidiada = documento.ComissaoSubsidiada,
                OperadoraPortalDrograria = documento.RetornoConsultaPbm?.Operadora ?? string.Empty,
                NumeroAutorizacaoPortalDrograria = documento.RetornoConsultaPbm?.NumeroAutorizacao ?? string.Empty,
                MovimentacaoItemFinanceiro = documento.MovimentacaoItemFinanceiro,
                Tickets = documento.Tickets.ToListEmptyWhenNull(),
            };

            // Vehicle, machine and equipment data is projected only when present. Otherwise the
            // property keeps whatever MovimentacaoDto gives it by default, and each nullable text
            // field becomes an empty string.
            if (documento.DadosVeiculoMaquinaEquipamento.IsNotNull())
            {
                movimentacaoDto.DadosVeiculoMaquinaEquipamento = new MelriRa.Application.Main.Dto.Movimentacoes.DadosVeiculoMaquinaEquipamentoDto
                {
                    RazaoSocial = documento.DadosVeiculoMaquinaEquipamento.RazaoSocial.ToStringEmptyWhenNull(),
                    InscricaoEstadual = documento.DadosVeiculoMaquinaEquipamento.InscricaoEstadual.ToStringEmptyWhenNull(),
                    Cnpj = documento.DadosVeiculoMaquinaEquipamento.Cnpj.ToStringEmptyWhenNull(),
                    Cpf = documento.DadosVeiculoMaquinaEquipamento.Cpf.ToStringEmptyWhenNull(),
                    Horimetro = documento.DadosVeiculoMaquinaEquipamento.Horimetro,
                    Placa = documento.DadosVeiculoMaquinaEquipamento.Placa.ToStringEmptyWhenNull(),
                    Quilometragem = documento.DadosVeiculoMaquinaEquipamento.Quilometragem,
                    UnidadeConsumidora = documento.DadosVeiculoMaquinaEquipamento.UnidadeConsumidora.ToStringEmptyWhenNull(),
                    Observacao = documento.DadosVeiculoMaquinaEquipamento.Observacao.ToStringEmptyWhenNull()
                };
            }

            // Only items with Ativo set are kept. Each is resolved against the whole document
            // through ObterItem before projection, and the Select that follows is deferred.
            movimentacaoDto.Itens = ItemProjection.ProjectedAsCollectionDto(documento.Itens.Where(x => x.Ativo)
                .Select(itemDocumentoFiscal => itemDocumentoFiscal.ObterItem(documento)))
                .Select(itemDto =>
                {
                    // Each item copies the movement's party, company and presence indicator so
                    // that it can be processed without its parent.
                    itemDto.PessoaMovimentacao = movimentacaoDto.Pessoa;
                    itemDto.EmpresaMovimentacao = movimentacaoDto.Empresa;
                    itemDto.IndicadorPresencaCompradorMovimentacao = indicadorPresencaComprador;
                    // The consumer-operation indicator and the operation nature are fixed to the
                    // entries whose Codigo is 1, looked up again for each item. If no such entry
                    // exists, FirstOrDefault passes null to the projection.
                    itemDto.IndicadorOperacaoMovimentacao = CodigoDescricaoProjection.ProjectedAsDto(IndicadoresOperacaoConsumidorFinal.Dados.FirstOrDefault(x => x.Codigo.Equals(1)));
                    itemDto.NaturezaOperacaoMovimentacao = NaturezaOperacaoProjection.ProjectedAsDto(NaturezasOperacao.Dados.FirstOrDefault(x => x.Codigo.Equals(1)));
                    itemDto.TipoMovimentacao = movimentacaoDto.Tipo;
                    // Because ?? binds tighter than ?:, this yields 1 only when the exit setting
                    // DescontarValorIcmsDesonerado is true, and 0 when it is false or any link in
                    // the chain is null. The static ConfiguracaoDto is read at enumeration time,
                    // not when the method runs. Percentual must be non-null.
                    itemDto.Percentual.IndicadorDesoneracao = ConfiguracaoDto.Saida?.DescontarValorIcmsDesonerado?.Valor ?? false ? 1 : 0;
                    return itemDto;
                });

            // Authorizations are copied only when the list is non-null and has at least one entry.
            // Otherwise the DTO keeps its default.
            if (documento.Autorizacoes?.Any() ?? false)
            {
                movimentacaoDto.Autorizacoes = documento.Autorizacoes;
            }

            return movimentacaoDto;
        }

        /// <summary>
        /// Creates a new NFC-e movement that references the given movement and reuses its parties,
        /// payments, totals and items.
        /// </summary>
        public static MovimentacaoDto ProjectedPreVendaDavMovimentacaoDto(this MovimentacaoDto documento, string md5)
        {
            // One cash payment whose two constructor arguments are both the source total, so the
            // new document is settled in full in cash.
            var itemPagRecDto = new ItemPagamentoDinheiro(documento.Total, documento.Total);

            // For example, a source numbered 123 gives "<Tipo>: 0000000000123", using the enum's
            // text for Tipo.
            var observacaoDoc = string.Format(
                "{0}: {1:0000000000000}",
                documento.Tipo,
                documento.Numero).Trim();

            // Id, Versao and Numero are not copied, so these keep the values a new MovimentacaoDto
            // starts with.
            var movimentacaoDto = new MovimentacaoDto()
            {
                DataHoraEmissao = DateTime.Now,
                DataHoraEntradaSaida = DateTime.Now,
                Pessoa = documento.Pessoa,
                Empresa = documento.Empresa,
                MovimentacoesReferenciadas = new[]
                {
                    new MovimentacaoReferenciadaDto
                    {
                        // The single reference points back to the source movement by its Id and
                        // repeats its number, type, date, ECF number and total.
                        MovimentacaoReferencia = documento.Id,
                        Numero = documento.Numero,
                        Tipo = documento.Tipo,
                        DataHoraEmissao =documento.DataHoraEmissao,
                        NomePessoa = documento.Pessoa.Nome.ToStringEmptyWhenNull(),
                        MunicipioPessoa = documento.Pessoa.EnderecoPrincipal.Municipio?.Nome.ToStringEmptyWhenNull() ?? string.Empty,
                        BairroPessoa = documento.Pessoa.EnderecoPrincipal.Bairro.ToStringEmptyWhenNull(),
                        NumeroEcf = documento.NumeroEcf,
                        Total =documento.Total
                    }
                },
                Observacao = documento.Observacao,
                ObservacaoDocumentoImportado = observacaoDoc,
                PagamentosRecebimentos = documento.PagamentosRecebimentos,
                ItensPagamentos = new[] { ItemPagamentoProjection.ProjectedAsDto(itemPagRecDto) },
                Troco = documento.Troco,
                TotalDescontoAplicado = documento.TotalDescontoAplicado,
                TotalOutrasDespesas = documento.TotalOutrasDespesas,
                VendedorResponsavel = documento.VendedorResponsavel,
                Md5 = md5,
                Tipo = MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Nfce,
                Convenio = documento.Convenio,
                ModalidadeFrete = documento.ModalidadeFrete,
                TotalFrete = documento.TotalFrete
            };

            // When enumerated, this sets movement-level fields on the items taken from
            // documento.Itens rather than on projected copies.
            movimentacaoDto.Itens = documento.Itens.Select(itemDto =>
            {
                itemDto.PessoaMovimentacao = movimentacaoDto.Pessoa;
                itemDto.EmpresaMovimentacao = movimentacaoDto.Empresa;
                // The buyer-presence indicator is fixed to the entry whose Codigo is 1, instead of
                // being taken from the source movement.
                itemDto.IndicadorPresencaCompradorMovimentacao = CodigoDescricaoProjection.ProjectedAsDto(IndicadoresPresencaComprador.Dados.FirstOrDefault(x => x.Codigo.Equals(1)));
                itemDto.IndicadorOperacaoMovimentacao = CodigoDescricaoProjection.ProjectedAsDto(IndicadoresOperacaoConsumidorFinal.Dados.FirstOrDefault(x => x.Codigo.Equals(1)));
                itemDto.NaturezaOperacaoMovimentacao = NaturezaOperacaoProjection.ProjectedAsDto(NaturezasOperacao.Dados.FirstOrDefault(x => x.Codigo.Equals(1)));
                itemDto.TipoMovimentacao = movimentacaoDto.Tipo;
                return itemDto;
            });

            return movimentacaoDto;
        }
    }
}
