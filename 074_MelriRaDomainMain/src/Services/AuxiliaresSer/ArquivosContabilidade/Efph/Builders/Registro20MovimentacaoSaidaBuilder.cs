/*
 * Turns the output documents among a batch of movimentações into Registro20S records for the PH
 * Softwares EFPH accounting file, then appends them to the single file instance returned by
 * ArquivoEfphBuilder.GetInstance(). A caller starts with Criar(), supplies movimentações, PAF-ECF
 * records, parameters and two lookup delegates through the Com* methods, and then calls
 * CriarRegistro20S. Each record is built through a fluent Registro20 chain, and its child
 * registers 21 to 60 come from their own builders, which are fed the same document, its items or
 * the lookups held here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Enums;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Helpers;
using MelriRa.Infrastructure.Crosscutting.Helper;


namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    /// <summary>
    /// Fluent builder whose Com* methods return a new builder carrying every value set so far, so
    /// calls can be chained in any order before CriarRegistro20S.
    /// </summary>
    public class Registro20MovimentacaoSaidaBuilder
    {
        #region "Propriedades"

        public virtual IEnumerable<Movimentacao> Movimentacoes { get; protected set; }
        public virtual IEnumerable<RegistroPafEcf> RegistrosPafEcf { get; protected set; }
        public virtual ParametrosArquivoContabilidade Parametros { get; protected set; }
        /// <summary>
        /// Passed on to Registro50Builder, which uses it to resolve movimentações by ObjectId.
        /// </summary>
        public virtual  Func<MongoDB.Bson.ObjectId, Movimentacao> ActionObterMovimentacaoPorId { get; protected set; }
        /// <summary>
        /// Passed on to Registro60Builder for product or service lookup by ObjectId; unlike the
        /// other properties its setter is public.
        /// </summary>
        public virtual Func<MongoDB.Bson.ObjectId, Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServico> ActionObterProdutoServicoPorId { get; set; }

        #endregion

        #region "Construtores"

        private Registro20MovimentacaoSaidaBuilder()
        {
            Build();
        }

        private Registro20MovimentacaoSaidaBuilder(
            IEnumerable<Movimentacao> movimentacoes,
            IEnumerable<RegistroPafEcf> registrospafecf,
            ParametrosArquivoContabilidade parametros,
            Func<MongoDB.Bson.ObjectId, Movimentacao> actionobtermovimentacaoporid,
            Func<MongoDB.Bson.ObjectId, Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServico> actionobterprodutoservicoporid
        )
        {
            Movimentacoes = movimentacoes;
            RegistrosPafEcf = registrospafecf;
            Parametros = parametros;
            ActionObterMovimentacaoPorId = actionobtermovimentacaoporid;
            ActionObterProdutoServicoPorId = actionobterprodutoservicoporid;
        }

        #endregion

        #region "Métodos"

        /// <summary>
        /// Copies all five properties into a fresh instance. Because each Com* method assigns the
        /// value on the current instance before calling this, the returned builder holds the new
        /// value plus all earlier ones.
        /// </summary>
        protected virtual Registro20MovimentacaoSaidaBuilder Build()
        {
            return new Registro20MovimentacaoSaidaBuilder(
                Movimentacoes,
                RegistrosPafEcf,
                Parametros,
                ActionObterMovimentacaoPorId,
                ActionObterProdutoServicoPorId
            );
        }

        /// <summary>
        /// Every property starts as null. CriarRegistro20S enumerates Movimentacoes and
        /// dereferences Parametros.Efph, so both must be set before it runs.
        /// </summary>
        public static Registro20MovimentacaoSaidaBuilder Criar()
        {
            return new Registro20MovimentacaoSaidaBuilder();
        }

        public virtual Registro20MovimentacaoSaidaBuilder ComMovimentacoes(IEnumerable<Movimentacao> movimentacoes)
        {
            Movimentacoes = movimentacoes;
            return Build();
        }

        public virtual Registro20MovimentacaoSaidaBuilder ComRegistrosPafEcf(IEnumerable<RegistroPafEcf> registrospafecf)
        {
            RegistrosPafEcf = registrospafecf;
            return Build();
        }

        public virtual Registro20MovimentacaoSaidaBuilder ComParametros(ParametrosArquivoContabilidade parametros)
        {
            Parametros = parametros;
            return Build();
        }

        public virtual Registro20MovimentacaoSaidaBuilder ComActionObterMovimentacaoPorId(Func<MongoDB.Bson.ObjectId, Movimentacao> actionobtermovimentacaoporid)
        {
            ActionObterMovimentacaoPorId = actionobtermovimentacaoporid;
            return Build();
        }

        public virtual Registro20MovimentacaoSaidaBuilder ComActionObterProdutoServicoPorId(Func<MongoDB.Bson.ObjectId, Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServico> actionobterprodutoservicoporid)
        {
            ActionObterProdutoServicoPorId = actionobterprodutoservicoporid;
            return Build();
        }

        /// <summary>
        /// Builds one Registro20S per DocumentoFiscal that has at least one non-cancelled item. The
        /// records are handed to the EFPH file in a single call only after the loop finishes, so an
        /// exception on any document propagates and adds nothing.
        /// </summary>
        public virtual void CriarRegistro20S()
        {
            List<Registro20S> registros20S = new List<Registro20S>();

            // Only movimentações of type DocumentoFiscal are exported; any other kind in the batch
            // is ignored.
            foreach (var movimentacao in Movimentacoes.OfType<DocumentoFiscal>())
            {
                try
                {
                    // This is a deferred LINQ query, so it is re-evaluated by each later Any or
                    // FirstOrDefault call and by each sub-builder that enumerates it.
                    IEnumerable<IItemDocumentoFiscal> itens = movimentacao.Itens.Where(item => !item.Cancelado)
                        .OfType<IItemDocumentoFiscal>();

                    // Documents whose items are all cancelled, or that have none, produce no
                    // record.
                    if (!itens.Any())
                        continue;

                    // Narrows the items to product items, which feed the CST ICMS field and
                    // registers 25 and 27. This set may be empty even when itens is not.
                    IEnumerable<IItemDocumentoFiscalProduto> itensproduto = itens
                        .OfType<IItemDocumentoFiscalProduto>();

                    // The day field takes only the day of the month, so an emission on the 7th
                    // gives 7. The sequence number is the COO when To<CupomFiscal>() yields an
                    // instance, otherwise an empty string. The destination UF comes from the
                    // person's main address and falls back to the company's main address when the
                    // first yields null. The CFOP comes from the first non-cancelled item alone,
                    // which exists because of the earlier Any check. The electronic-document flag
                    // and access key apply only to DocumentoFiscalEletronico or
                    // CupomFiscalEletronico; other documents get an empty key. The CST uses the
                    // first product item's code padded to three digits, so 60 becomes "060", and
                    // is empty when there are no product items. Register 24 receives every
                    // CupomFiscal in the whole batch along with the PAF-ECF records, not just the
                    // current document.
                    Registro20S registro20S =
                        Registro20<Registro20S>.Criar().ComDiaSaida(movimentacao.DataHoraEmissao.Day)
                            .ComEspecie(HeperEspecieDocumento.ObterEspecie(movimentacao.Modelo.Modelo))
                            .ComSerie(movimentacao.Serie)
                            .ComSubserie(string.Empty)
                            .ComNumeroSequencia(movimentacao.To<CupomFiscal>()?.Coo.ToString() ?? string.Empty)
                            .ComDataSaida(movimentacao.DataHoraEmissao)
                            .ComUfDestino((movimentacao.Pessoa.EnderecoPrincipal?.ObterSiglaUf() ?? movimentacao.Empresa.EnderecoPrincipal?.ObterSiglaUf()))
                            .ComCodigoFiscalOperacoes((itens.FirstOrDefault()?.OperacaoFiscal.Cfop.Codigo).ToString())
                            .ComHistoricoIdentificador(Parametros.Efph.HistoricoIdentificadorEntrada)
                            .ComCodigoIbgeMunicipioOrigem(movimentacao.Empresa.EnderecoPrincipal.Municipio.CodigoIbge)
                            .ComObservacoes(movimentacao.To<DocumentoFiscalEletronico>()?.ObservacaoInteresseFisco)
                            .ComModelo(movimentacao.Modelo.Modelo)
                            .ComModalidadeFrete(movimentacao.ModalidadeFrete.ModalidadeEscrituracaoFiscal)
                            .ComSituacao(movimentacao.Situacao.Codigo)
                            .ComAgruparLancamentos(0).ComDocumentoEletronico(movimentacao.Is<DocumentoFiscalEletronico>() || movimentacao.Is<CupomFiscalEletronico>())
                            .ComChaveEletronica((movimentacao.Is<DocumentoFiscalEletronico>() || movimentacao.Is<CupomFiscalEletronico>()) ? movimentacao.ObterChaveAcesso() : string.Empty)
                            .ComDataSaida(movimentacao.DataHoraEmissao)
                            .ComTipoFatura(movimentacao.ObterTipoFaturaPH())
                            .ComNumeroDocumento(movimentacao.Numero)
                            .ComCstIcms(itensproduto.Any() ? itensproduto.FirstOrDefault()?.Percentual.SituacaoTributaria.Codigo.ToString("000") :string.Empty)
                            .ComRegistro21(Registro21MovimentacaoSaidaBuilder.Criar().ComNotaFiscal(movimentacao).ObterRegistro21())
                            .ComRegistros21C(Registro21CBuilder.Criar().CriarRegistros21C())
                            .ComRegistro22(Registro22Builder.Criar().ComPessoa(movimentacao.Pessoa).CriarRegistro22())
                            .ComRegistro23(Registro23MovimentacaoSaidaBuilder.Criar().ComNotaFiscal(movimentacao).CriarRegistro23())
                            .ComRegistro24(Registro24Builder.Criar().ComCupomFiscal(movimentacao.To<CupomFiscal>()).ComRegistrosPafEcf(RegistrosPafEcf).ComCuponsFiscais(Movimentacoes.OfType<CupomFiscal>()).CriarRegistro24())
                            .ComRegistro25(Registro25Builder.Criar().ComItens(itensproduto).CriaRegistro25())
                            .ComRegistro26(Registro26Builder.Criar().ComDocumentoFiscal(movimentacao).CriaRegistro26())
                            .ComRegistro27(Registro27Builder.Criar().ComProdutos(itensproduto).CriaRegistro27())
                            .ComRegistro37(Registro37Builder.Criar().ComDocumentoFiscal(movimentacao).CriarRegistro37())
                            .ComRegistros38(Registro38Builder.Criar().ComParcelas(movimentacao.PagamentoRecebimento.Parcelas).CriaRegistro38())
                            .ComRegistros50(Registro50Builder.Criar().ComDocumentoFiscal(movimentacao.To<DocumentoFiscalEletronico>()).ComActionObterMovimentacaoPorId(ActionObterMovimentacaoPorId).CriarRegistros50())
                            .ComRegistro60(Registro60Builder.Criar().ComDocumentoFiscal(movimentacao).ComActionObterProdutoServicoPorId(ActionObterProdutoServicoPorId).CriarRegistros60());

                    // The record is added only after the whole chain, including every child
                    // builder, has completed without throwing.
                    registros20S.Add(registro20S);
                }
                catch (Exception)
                {
                    throw;
                }
            }

            // Appends the collected records to the file held by ArquivoEfphBuilder.GetInstance(),
            // so they join whatever other registers that instance already holds. When no document
            // qualified, the list passed is empty.
            ArquivoEfphBuilder.GetInstance().Arquivo().AdicionarRegistros20(registros20S);
        }

        #endregion
    }
}
