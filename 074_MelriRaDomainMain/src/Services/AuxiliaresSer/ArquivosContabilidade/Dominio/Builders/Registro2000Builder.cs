/*
 * For each fiscal note (NotaFiscal) in the movements, this builder records the note's counterpart
 * person and builds one Registro2000 from the note header and its first fiscal item. The person
 * goes in as a client (0010) for ordinary notes, or as a supplier (0020) for purchase returns.
 * Child records 2010 through 2500 come from their own builders, each fed the same note. The
 * finished list is handed to the shared ArquivoDominioBuilder instance. Callers chain Criar,
 * ComMovimentacoes and ComOperacoesFiscais before calling CriarRegistro2000.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Documentos;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using ConsumidorFinal = MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal.ConsumidorFinal;


namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro2000Builder
    {
        /// <summary>
        /// Only the NotaFiscal elements are read. This must be set before CriarRegistro2000,
        /// because LINQ's OfType throws on a null source.
        /// </summary>
        public virtual IEnumerable<Movimentacao> Movimentacoes { get; protected set; }
        /// <summary>
        /// Lookup table mapping a CFOP code to its accounting code (CodigoContabil). It may stay
        /// null, since the lookup uses a null-conditional access.
        /// </summary>
        public virtual IEnumerable<OperacaoFiscal> OperacoesFiscais { get; protected set; }

        private Registro2000Builder() { }
        private Registro2000Builder(IEnumerable<Movimentacao> movimentacoes, IEnumerable<OperacaoFiscal> operacoesFiscais)
        {
            Movimentacoes = movimentacoes;
            OperacoesFiscais = operacoesFiscais;
        }

        /// <summary>
        /// Each Com* call sets the value on the current instance and then returns a fresh builder
        /// carrying both properties. A chain therefore keeps every value set so far, even though
        /// the object returned differs from the one called.
        /// </summary>
        protected virtual Registro2000Builder Build() => new Registro2000Builder(Movimentacoes, OperacoesFiscais);
        /// <summary>
        /// Entry point of the chain. Both collections start null.
        /// </summary>
        public static Registro2000Builder Criar() => new Registro2000Builder();

        public virtual Registro2000Builder ComMovimentacoes(IEnumerable<Movimentacao> movimentacoes)
        {
            Movimentacoes = movimentacoes;
            return Build();
        }

        public virtual Registro2000Builder ComOperacoesFiscais(IEnumerable<OperacaoFiscal> operacoesFiscais)
        {
            OperacoesFiscais = operacoesFiscais;
            return Build();
        }

        /// <summary>
        /// Returns nothing. Its only effects are the 0010/0020 records added through their builders
        /// and the 2000 list passed to the shared file at the end.
        /// </summary>
        public virtual void CriarRegistro2000()
        {
            var registros2000 = new List<Registro2000>();
            foreach (var movimentacao in Movimentacoes.OfType<NotaFiscal>())
            {
                // This test and the one below are exact opposites, so each note adds exactly one
                // counterpart record. A sale is added as a client (0010); a purchase return is
                // added as a supplier (0020), both dated with the emission time.
                if (!movimentacao.IsDevolucaoCompra())
                {
                    Registro0010Builder.Criar()
                        .ComCliente(movimentacao.Pessoa)
                        .ComDataMovimentacao(movimentacao.DataHoraEmissao)
                        .AdicionarRegistro0010();
                }

                if (movimentacao.IsDevolucaoCompra())
                {
                    Registro0020Builder.Criar()
                        .ComFornecedor(movimentacao.Pessoa)
                        .ComDataMovimentacao(movimentacao.DataHoraEmissao)
                        .AdicionarRegistro0020();
                }

                // Several values for the whole note are taken from the first fiscal item only:
                // CFOP, accumulator code, PIS/COFINS CST, revenue nature and the PIS and COFINS
                // rates. The product-typed items below are used only for the IPI CST.
                var itensFiscais = movimentacao.Itens.OfType<IItemDocumentoFiscal>();
                var itens = movimentacao.Itens.OfType<IItemDocumentoFiscalProduto>();
                // The accumulator code is found by matching the first item's CFOP against
                // OperacoesFiscais. For example, if the item's CFOP is 5102 and the operation with
                // Cfop 5102 has CodigoContabil 10, the code is "10". The tax ID keeps only the
                // characters left by RemoveCaracteresAlfanumerico. The final document number
                // repeats the note number, since one note becomes one record. Fields passed null
                // or zero are fixed constants for every note, and the note is always marked as
                // self-issued (EmissaoPropria).
                registros2000.Add(Registro2000.Criar()
                    .ComCodigoEspecie(movimentacao.Modelo.Modelo)
                    .ComInscricaoCliente(movimentacao.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico())
                    .ComCodigoAcumulador(OperacoesFiscais?.FirstOrDefault(x => x.Cfop.Codigo.Equals(itensFiscais.FirstOrDefault().OperacaoFiscal.Cfop.Codigo)).CodigoContabil.ToStringEmptyWhenNull())
                    .ComCfop(itensFiscais.FirstOrDefault().OperacaoFiscal.Cfop.Codigo)
                    .ComCodigoExclusaoDief(null)
                    .ComSiglaEstadoCliente(movimentacao.Pessoa.EnderecoPrincipal?.Municipio?.Uf?.Sigla)
                    .ComSegmento(null)
                    .ComNumeroDocumento(movimentacao.Numero)
                    .ComSerie(movimentacao.Serie)
                    .ComNumeroDocumentoFinal(movimentacao.Numero)
                    .ComDataSaida(movimentacao.DataHoraEntradaSaida)
                    .ComDataEmissao(movimentacao.DataHoraEmissao)
                    .ComValorContabil(movimentacao.TotalFinanceiro)
                    .ComValorExclusaoDief(decimal.Zero)
                    .ComObservacao(movimentacao.Observacao)
                    .ComCodigoMunicipio(movimentacao.Pessoa.EnderecoPrincipal?.Municipio?.CodigoIbge.ToString())
                    .ComModalidadeFrete(movimentacao.ModalidadeFrete.ModalidadeEscrituracaoFiscal)
                    .ComCfopEstendidoSE(null)
                    .ComCodigoTransferenciaCreditoRS(null)
                    .ComCodigoObservacao(null)
                    .ComDataVistoNotasTransCreditoIcms(null)
                    .ComCodigoAntecipacaoTributaria(null)
                    .ComFatoGeradorCrf(null)
                    .ComFatoGeradorCosirf(null)
                    .ComFatoGeradorIrrfp(null)
                    .ComTipoReceita(null)
                    .ComValorFrete(movimentacao.TotalFrete)
                    .ComValorSeguro(movimentacao.TotalSeguro)
                    .ComValorDespesasAcessorias(movimentacao.TotalOutrasDespesas)
                    .ComValorProdutos(movimentacao.TotalProdutos)
                    .ComValorBaseCalculoIcmsSt(null)
                    .ComOutrasSaidas(decimal.Zero)
                    .ComOutrasIsentas(decimal.Zero)
                    .ComSaidasIsentasCupomFiscal(decimal.Zero)
                    .ComSaidasIsentasNFMod02(decimal.Zero)
                    .ComModeloDocumentoFiscal(movimentacao.Modelo.Modelo)
                    .ComCodigoFiscalPrestacaoServico(null)
                    .ComSubserie(null)
                    .ComTipoTitulo(null)
                    .ComIdentificacaoTitulo(null)
                    .ComInscricaoEstadualCliente(movimentacao.Pessoa.To<JuridicaHistorico>()?.Ie)
                    .ComInscricaoMunicipalCliente(movimentacao.Pessoa.To<JuridicaHistorico>()?.RegistroMunicipal ?? movimentacao.Pessoa.To<FisicaHistorico>()?.RegistroMunicipal ?? string.Empty)
                    .ComChaveAcessoNFe(movimentacao.ObterChaveAcesso())
                    .ComCodigoRecolhimentoFethab(null)
                    .ComTipoCte(TipoCte.Normal)
                    .ComCteReferencia(null)
                    .ComCodigoInformacaoComplementar(null)
                    .ComInformacoesComplementares(null)
                    .ComCstPisCofins(itensFiscais.FirstOrDefault().PIS.CstPISCOFINS.Codigo)
                    .ComNaturezaReceita(itensFiscais.FirstOrDefault().PIS.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo.ToString())
                    .ComValorServicosItensPisCofins(decimal.Zero)
                    .ComBaseCalculoPisCofins(decimal.Zero)
                    .ComAliquotaPis(itensFiscais.FirstOrDefault().PIS.To<IPISCOFINSTributado>()?.Percentual ?? decimal.Zero)
                    .ComAliquotaCofins(itensFiscais.FirstOrDefault().COFINS.To<IPISCOFINSTributado>()?.Percentual ?? decimal.Zero)
                    .ComQuantidadeKwh(null)
                    .ComCstIpi(itens?.FirstOrDefault().IPI.CstIPI.Codigo.ToString())
                    .ComTipoAssinante(movimentacao.ObterTipoAssinanteArquivoDominio())
                    .ComTipoCreditoAcumulado(null)
                    .ComLancamentoScp(null)
                    .ComPeriodoPrestacaoServico(null)
                    .ComPeriodoPrestacaoServicoDataInicial(null)
                    .ComPeriodoPrestacaoServicoDataFinal(null)
                    .ComEmissaoPropria(true)
                    .ComPedagio(decimal.Zero)
                    .ComIpi(movimentacao.TotalIpi)
                    .ComIcmsST(movimentacao.ValorIcmsSubstituicaoTributaria)
                    .ComTipoServicoEfdReinf(null)
                    .ComTipoAtendimento(movimentacao.To<IMovimentacaoIndicadorPresencaComprador>()?.IndicadorPresencaComprador.Codigo.ToString())
                    .ComConsumidorFinal(movimentacao.To<IMovimentacaoIndicadorOperacaoConsumidorFinal>()?.IndicadorOperacaoConsumidorFinal.Is<ConsumidorFinal>() ?? false)
                    .ComRegistro2010(Registro2010Builder.Criar().ComNotaFiscal(movimentacao).CriarRegistro2010())
                    .ComRegistro2020(Registro2020Builder.Criar().ComNotaFiscal(movimentacao).CriarRegistro2020())
                    .ComRegistro2030(Registro2030Builder.Criar().ComNotaFiscal(movimentacao).CriarRegistro2030())
                    .ComRegistro2050(Registro2050Builder.Criar().ComNotaFiscal(movimentacao).CriarRegistro2050())
                    .ComRegistro2081(Registro2081Builder.Criar().ComNotaFiscal(movimentacao).CriarRegistro2081())
                    .ComRegistro2082(Registro2082Builder.Criar().ComNotaFiscal(movimentacao).CriarRegistro2082())
                    .ComRegistro2200(Registro2200Builder.Criar().ComNotaFiscal(movimentacao).CriarRegistro2200())
                    .ComRegistro2300(Registro2300Builder.Criar().ComNotaFiscal(movimentacao).CriarRegistro1300())
                    .ComRegistro2500(Registro2500Builder.Criar().ComNotaFiscal(movimentacao).CriarRegistro2500()));
            }

            // The whole list is attached in one call after the loop, to the single file instance
            // obtained through GetInstance. The records land in the same output as the 0010/0020
            // records added during the loop.
            ArquivoDominioBuilder.GetInstance().GetArquivo().ComRegistro2000(registros2000);
        }
    }
}
