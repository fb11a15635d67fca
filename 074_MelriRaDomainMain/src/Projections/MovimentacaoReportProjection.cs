/*
 * Builds a MovimentacaoReport from a Movimentacao and an Emitente through chained builder calls on
 * report models. Morfar is an extension method that first fills the fields every movement has. It
 * then tries several narrower views of the movement and adds their fields only where that view
 * applies. The private helpers each map one domain object (item, parcel, object, animal, person,
 * issuer, address) to its report model, either passed to Select or called directly. No state is
 * kept between calls; the only state is the local result that Morfar reassigns step by step.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Models;

namespace MelriRa.Domain.Main.Projections
{
    public static class MovimentacaoReportProjection
    {
        /// <summary>
        /// The emitente is read with no null check, down to its Carteira phone and national
        /// address, so a null emitente or Carteira throws inside ParaEmitenteReport.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MovimentacaoReport Morfar(this Movimentacao movimentacao, Emitente emitente)
        {
            // Cancelled items are left out of the item count, the quantity sum, both weight totals
            // and the item list, while the money totals are taken as stored on the movement.
            // Example: quantities 2, 3 (cancelled) and 5 give a count of 2 and a sum of 7. An item
            // whose To<IItemDocumentoAuxiliarProduto>() yields null adds zero weight.
            MovimentacaoReport result = MovimentacaoReport.Criar()
                .ComNumero(movimentacao.Numero)
                .ComDataHoraEmissao(movimentacao.DataHoraEmissao)
                .ComEmitente(ParaEmitenteReport(emitente))
                .ComPessoa(ParaPessoaReport(movimentacao.Pessoa))
                .ComNumeroItensNaoCancelados(movimentacao.Itens.Count(item => !item.Cancelado))
                .ComSomaQuantidadesItensNaoCancelados(movimentacao.Itens.Where(item => !item.Cancelado).Sum(item => item.Quantidade))
                .ComTotalPesoBruto(movimentacao.Itens.Where(item => !item.Cancelado).Sum(item => item.To<IItemDocumentoAuxiliarProduto>()?.PesoBruto ?? decimal.Zero))
                .ComTotalPesoLiquido(movimentacao.Itens.Where(item => !item.Cancelado).Sum(item => item.To<IItemDocumentoAuxiliarProduto>()?.PesoLiquido ?? decimal.Zero))
                .ComTotalProdutos(movimentacao.TotalProdutos)
                .ComTotalServicos(movimentacao.TotalServicos)
                .ComTotalDescontos(movimentacao.TotalDescontoAplicado)
                .ComTotalOutrasDespesas(movimentacao.TotalOutrasDespesasAplicado)
                .ComTotalLiquido(movimentacao.Total)
                .ComItens(movimentacao.Itens.Where(item => !item.Cancelado).Select(ParaItemReport));

            // The payment description falls back to an empty string when the view or its
            // FormaPagamento is null. From here on, result is reassigned with what each builder
            // call returns, so that returned value is what is kept.
            result = result.ComFormaPagamentoDescricao(movimentacao.To<IMovimentacaoFormaPagamento>()?.FormaPagamento?.Descricao ?? string.Empty);

            movimentacao.ToDo<DocumentoAuxiliar>(mov =>
            {
                // ModalidadeFrete is dereferenced without a null check, unlike the technician and
                // seller names below, which pass null through.
                result = result
                    .ComModalidadeFreteDescricao(mov.ModalidadeFrete.Descricao)
                    .ComTotalIPI(mov.TotalIpi)
                    .ComTotalFrete(mov.TotalFrete)
                    .ComTotalSeguro(mov.TotalSeguro);
            });

            movimentacao.ToDo<Aggregates.MovimentacoesAgg.Saidas.DocumentoAuxiliarVendaOrdemServico>(mov =>
            {
                // Objects and animals are mapped one by one through ParaObjetoReport and
                // ParaAnimalReport.
                result = result.ComTecnicoResponsavelNome(mov.Tecnico?.Nome)
                    .ComObjetos(mov.Objetos.Select(ParaObjetoReport))
                    .ComAnimais(mov.Animais.Select(ParaAnimalReport));
            });

            movimentacao.ToDo<Aggregates.MovimentacoesAgg.DocumentoAuxiliarPrevisao>(mov =>
            {
                result = result.ComPrevisaoEntrega(mov.DataHoraPrevisao);
            });

            movimentacao.ToDo<IMovimentacaoVendedor>(mov =>
            {
                result = result.ComVendedorResponsavelNome(mov.Vendedor?.Nome);
            });

            movimentacao.ToDo<IMovimentacaoTranportadora>(mov =>
            {
                // A missing carrier reaches ParaPessoaReport and comes back as a null
                // PessoaReport, not an exception.
                result = result.ComTransportadora(ParaPessoaReport(mov.Transportadora));
            });

            movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(mov =>
            {
                // Parcels are mapped in the order the PagamentoRecebimento lists them.
                result = result.ComParcelas(mov.PagamentoRecebimento.Parcelas.Select(ParaParcelaReport));
            });

            movimentacao.ToDo<IMovimentacaoObservacao>(mov =>
            {
                result = result.ComObservacoes(mov.Observacao);
            });

            return result;
        }

        /// <summary>
        /// The plate/serial column prefers ObjetoSerial.Serial, then ObjetoVeiculo.Placa, else an
        /// empty string. Example: a vehicle object with no serial view reports its plate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private static ObjetoMovimentacaoReport ParaObjetoReport(ObjetoMovimentacao a) => 
            ObjetoMovimentacaoReport.Criar()
                .ComComGarantia(a.PossuiGarantia)
                .ComDataGarantia(a.DataFinalGarantia)
                .ComDefeito(a.Defeito)
                .ComDiagnostico(a.Diagnostico)
                .ComDescricao(a.Objeto.Descricao)
                .ComPlacaSerial(a.Objeto.To<ObjetoSerial>()?.Serial ?? a.Objeto.To<ObjetoVeiculo>()?.Placa ?? "");

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static AnimalMovimentacaoReport ParaAnimalReport(AnimalMovimentacao a) =>
            AnimalMovimentacaoReport.Criar()
                .ComNomeAnimal(a.AnimalNome)
                .ComAtendimento(a.Atendimento);

        /// <summary>
        /// Interest, fine and total value are read only from a ParcelaRecebimento; any other parcel
        /// reports zero for all three, while Valor and ValorQuitacao still come from the base
        /// Parcela. The person text joins name and formatted CPF/CNPJ with " - ", and Pessoa is not
        /// null-checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DadosParcelaReport ParaParcelaReport(Parcela a) =>
            DadosParcelaReport.Criar()
                .ComOrdem(a.Ordem.ToString())
                .ComDocumento(a.Documento)
                .ComEspecie(a.EspeciePagamento.Descricao)
                .ComDataEmissao(a.DataInclusao)
                .ComDataVencimento(a.Vencimento)
                .ComValor(a.Valor)
                .ComJuro(a.To<ParcelaRecebimento>()?.ValorJuro ?? decimal.Zero)
                .ComMulta(a.To<ParcelaRecebimento>()?.ValorMulta ?? decimal.Zero)
                .ComValorTotal(a.To<ParcelaRecebimento>()?.ValorTotal ?? decimal.Zero)
                .ComValorQuitacao(a.ValorQuitacao)
                .ComPessoaToText($"{a.Pessoa.Nome} - {a.Pessoa.CpfCnpjFormatado}");

        /// <summary>
        /// ProdutoServico, its UnidadeMedida and NCMNBS are read without null checks. The item's
        /// total discount maps to Desconto and its other expenses to Acrescimo.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ItemMovimentacaoReport ParaItemReport(IItem a) =>
                 ItemMovimentacaoReport.Criar()
                .ComNumero(a.Numero)
                .ComCodigo(a.ProdutoServico.CodigoInterno)
                .ComDescricao(a.ProdutoServico.Descricao)
                .ComNcmNbsCodigo(a.NCMNBS.Codigo)
                .ComQuantidade(a.Quantidade)
                .ComUnidadeMedidaSigla(a.ProdutoServico.UnidadeMedida.Sigla)
                .ComValorUnitario(a.PrecoUnitario)
                .ComDesconto(a.TotalDesconto)
                .ComAcrescimo(a.TotalOutrasDespesas)
                .ComValorTotal(a.TotalLiquido);

        /// <summary>
        /// When IsNull() reports the person as missing, this returns null instead of an empty
        /// report, so the report field is left null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static PessoaReport ParaPessoaReport(PessoaHistorico a)
        {
            PessoaReport result = null;
            if (!a.IsNull())
            {
                result = PessoaReport.Criar()
                    .ComNome(a.Nome)
                    .ComNomeFantasia(a.To<JuridicaHistorico>()?.NomeFantasia)
                    .ComCpfCnpj(a.CpfCnpjFormatado)
                    .ComIeNumero(a.Ie)
                    .ComEmailPrincipalEndereco(a.EmailPrincipal)
                    .ComTelefonePrincipalToText(a.TelefonePrincipal)
                    .ComEnderecoPrincipal(ParaEnderecoHistoricoReport(a.EnderecoPrincipal));
            }
            return result;
        }

        /// <summary>
        /// The issuer's address is its national principal address, mapped by
        /// ParaEnderecoNacionalReport.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static EmitenteReport ParaEmitenteReport(Emitente a) =>
             EmitenteReport.Criar()
                 .ComTelefonePrincipalNumero(a.Carteira.TelefonePrincipal.ToText)
                 .ComImagem(a.Imagem)
                 .ComNome(a.Nome)
                 .ComNomeFantasia(a.NomeFantasia)
                 .ComCpfCnpj(a.CpfCnpjFormatado)
                 .ComEnderecoPrincipal(ParaEnderecoNacionalReport(a.Carteira.EnderecoPrincipalNacional));

        /// <summary>
        /// Municipio and its Uf are required here; a national address without them throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static EnderecoReport ParaEnderecoNacionalReport(EnderecoNacional a) =>
              EnderecoReport.Criar()
                    .ComCEP(a.Cep)
                    .ComLogradouro(a.Logradouro)
                    .ComNumero(a.Numero)
                    .ComBairro(a.Bairro)
                    .ComComplemento(a.Complemento)
                    .ComMunicipio(a.Municipio.Nome)
                    .ComUF(a.Municipio.Uf.Sigla);

        /// <summary>
        /// Historical addresses may lack a municipality or UF. In that case the literals "Exterior"
        /// and "EX" are written, which the national mapping never does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static EnderecoReport ParaEnderecoHistoricoReport(EnderecoHistorico a) =>
              EnderecoReport.Criar()
                    .ComCEP(a.Cep)
                    .ComLogradouro(a.Logradouro)
                    .ComNumero(a.Numero)
                    .ComBairro(a.Bairro)
                    .ComComplemento(a.Complemento)
                    .ComMunicipio(a.Municipio?.Nome ?? "Exterior")
                    .ComUF(a.Municipio?.Uf?.Sigla ?? "EX");

    }
}
