/*
 * Fills Bloco 1 records of a SPED Fiscal file from collections held on the instance: nozzle meter
 * readings and their interventions (1320), tanks with their seals and nozzles (1350, 1360, 1370),
 * municipal participation values (1400) and card payment totals per participant (1600). Every
 * method reads shared fields such as _tanques, _listProdutoEmpresa and
 * _movimentacaoEntradasSaidas, so those must be loaded before the methods run. New records go into
 * the 1001 record of spedFiscal, or under the 1310 record passed in. Where a child references a
 * product or participant, the Bloco 0 helper is called first for that item.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    using System.Linq;
    using Aggregates.AuxiliaresAgg.Abastecimentos;
    using Aggregates.CadastrosAgg.PostosCombustiveis;
    using Aggregates.CadastrosAgg.ProdutosServicos;
    using Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using Aggregates.MovimentacoesAgg;
    using Aggregates.MovimentacoesAgg.Entradas;
    using Aggregates.MovimentacoesAgg.Saidas;
    using Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
    using Domain.Core;
    using Infrastructure.Crosscutting.Enum;
    using Infrastructure.Crosscutting.Helper;
    using System;
    using MoreLinq;
    using System.Collections.Generic;
    using Infrastructure.Crosscutting.File;
    using Infrastructure.Crosscutting.SpedFiscal.Interfaces;

    public partial class ArquivoSpedFiscalBloco1
    {
        #region Metodos
        /// <summary>
        /// Adds the 1320 records for each nozzle under the given 1310: one plain reading row, then
        /// one row per meter discontinuity recorded for that nozzle.
        /// </summary>
        private void CriarRegistro1300(IRegistro1310 registro1310, IEnumerable<Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel.BicoLmc> bicos)
        {
            #region Declaracoes
            #endregion Declaracoes

            foreach (var bico in bicos)
            {
                #region Registro1320
                // The base row carries NR_INTERV 0 and empty intervention fields, which marks a
                // reading with no intervention; the real readings and volumes come from the
                // nozzle.
                var registro1320 = registro1310.CriarRegistro1320();
                registro1320.NUM_BICO = bico.Numero;
                registro1320.NR_INTERV = 0;
                registro1320.MOT_INTERV = string.Empty;
                registro1320.NOM_INTERV = string.Empty;
                registro1320.CNPJ_INTERV = string.Empty;
                registro1320.CPF_INTERV = string.Empty;
                registro1320.VAL_FECHA = bico.EncerranteFinal;
                registro1320.VAL_ABERT = bico.EncerranteInicial;
                registro1320.VOL_AFERI = bico.VolumeAfericoes;
                registro1320.VOL_VENDAS = bico.VolumeVendido;
                registro1310.AdicionarRegistro1320(registro1320);

                // The counter restarts for each nozzle, so intervention rows are numbered from 1
                // within that nozzle. For example, a nozzle with two discontinuities yields three
                // 1320 rows, numbered 0, 1 and 2.
                var contador = 0;
                // Discontinuities without a nozzle are skipped, and nozzles are matched by Id
                // rather than by number.
                foreach (var descontinuidadeEncerrante in _descontinuidadeEncerranteSubstituicaoPlacas.Where(x => x.Bico != null && x.Bico.Id == bico.Id))
                {
                    contador++;
                    var registro1320Descontinuidades = registro1310.CriarRegistro1320();
                    registro1320Descontinuidades.NUM_BICO = bico.Numero;
                    registro1320Descontinuidades.NR_INTERV = contador;
                    registro1320Descontinuidades.MOT_INTERV = descontinuidadeEncerrante.Justificativa;
                    registro1320Descontinuidades.NOM_INTERV = descontinuidadeEncerrante.NomeInterventor;
                    registro1320Descontinuidades.CNPJ_INTERV = descontinuidadeEncerrante.CNPJDaEmpresaQueEfetuouASubstituicao;
                    registro1320Descontinuidades.CPF_INTERV = descontinuidadeEncerrante.CPFDoTecnicoQueEfetuouASubstituicao;
                    // The closing value is the meter reading after the plate replacement, and the
                    // opening value is the reading before it.
                    registro1320Descontinuidades.VAL_FECHA = descontinuidadeEncerrante.ValorEncerranteAposSubstituicao;
                    registro1320Descontinuidades.VAL_ABERT = descontinuidadeEncerrante.ValorEncerranteAntesSubstituicao;
                    registro1320Descontinuidades.VOL_AFERI = 0;
                    // Sales volume is the difference between the two readings, with no
                    // verification volume. For example, a reading of 1000 before and 1250 after
                    // gives 250.
                    registro1320Descontinuidades.VOL_VENDAS = descontinuidadeEncerrante.ValorEncerranteAposSubstituicao - descontinuidadeEncerrante.ValorEncerranteAntesSubstituicao;
                    registro1310.AdicionarRegistro1320(registro1320Descontinuidades);
                }
                #endregion Registro1320
            }
        }

        /// <summary>
        /// Emits one 1350 per distinct tank serial number, with its seals as 1360 children and its
        /// nozzles as 1370 children.
        /// </summary>
        private void CriarRegistro1350(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, ParametrosArquivoSpedFiscal parametros)
        {
            #region Declaracoes
            #endregion Declaracoes
      
            // Each tank is flattened into one row per nozzle and then grouped by serial number, so
            // tanks that share a serial merge into one record. Manufacturer, model and measurement
            // type come from the first row in the group, seals are combined with Distinct, and
            // nozzles are concatenated. For example, tank A with serial S and nozzles 1 and 2,
            // plus tank B with serial S and nozzle 3, give one 1350 with three 1370 rows. A tank
            // with no nozzles produces no rows and therefore no 1350.
            foreach (var tanqueAgrupado in _tanques.SelectMany(tanque => tanque.Bico.Select(bico => new
                                            {
                                                tanque.NumeroSerie,
                                                tanque.Fabricante,
                                                tanque.Modelo,
                                                tanque.TipoMedicao,
                                                Lacres = tanque.LacresBomba.ToList(),
                                                BicosComTanque = new[] { new { Bico = bico, Tanque = tanque } }.ToList()
                                            })).ToList()
                                        .GroupBy(x => x.NumeroSerie, x => x, (numeroSerie, registros) => new
                                        {
                                            NumeroSerie = numeroSerie,
                                            registros.First().Fabricante,
                                            registros.First().Modelo,
                                            registros.First().TipoMedicao,
                                            Lacres = registros.SelectMany(x => x.Lacres).Distinct().ToList(),
                                            BicosComTanque = registros.SelectMany(x => x.BicosComTanque).ToList()
                                        }).ToList())
            {
                #region Registro1350
                var registro1350 = spedFiscal.Arquivo.Versao.Bloco1.Registro1001.CriarRegistro1350();
                registro1350.SERIE = tanqueAgrupado.NumeroSerie;
                registro1350.FABRICANTE = tanqueAgrupado.Fabricante.Nome;
                registro1350.MODELO = tanqueAgrupado.Modelo;
                registro1350.TIPO_MEDICAO = tanqueAgrupado.TipoMedicao;

                // Attaches one 1360 per seal of the grouped tank before the nozzle rows are added.
                this.CriarRegistro1340(tanqueAgrupado.Lacres, registro1350);

                foreach (var bico in tanqueAgrupado.BicosComTanque)
                {
                    #region Registro1370
                    var registro1370 = registro1350.CriarRegistro1370();

                    registro1370.NUM_BICO = bico.Bico.Numero;

                    // The nozzle's product is passed to Bloco 0 before its internal code is
                    // written to COD_ITEM, so that the product has a 0200 entry matching the item
                    // code.
                    ArquivoSpedFiscalBloco0.CriarRegistro0200(HelperObject.To<IProdutoServicoEmpresa>(bico.Bico.ProdutoEmpresa), parametros, spedFiscal);

                    registro1370.COD_ITEM = HelperObject.ToStringOrEmpty(bico.Bico.ProdutoEmpresa.ProdutoServico.CodigoInterno);
                    registro1370.NUM_TANQUE = bico.Tanque.Numero;

                    registro1350.AdicionarRegistro1370(registro1370);
                    #endregion Registro1370
                }

                // The 1350 is added to 1001 only after all of its 1360 and 1370 children have been
                // attached.
                spedFiscal.Arquivo.Versao.Bloco1.Registro1001.AdicionarRegistro1350(registro1350);
                #endregion Registro1350
            }
        }

        private void CriarRegistro1340(IEnumerable<LacreBomba> lacresBomba, IRegistro1350 registro1350)
        {

            foreach (var lacre in lacresBomba)
            {
                #region Registro1360
                var registro1360 = registro1350.CriarRegistro1360();
                registro1360.NUM_LACRE = lacre.Numero;
                registro1360.DT_APLICACAO = lacre.DataAplicacao;
                registro1350.AdicionarRegistro1360(registro1360);
                #endregion Registro1360
            }
        }

        /// <summary>
        /// Builds 1400 records by summing the item totals of incoming invoices for each pair of
        /// item code and municipality.
        /// </summary>
        private void CriarRegistro1400(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, ParametrosArquivoSpedFiscal parametros)
        {
            #region Declaracoes
            #endregion Declaracoes

            // The method does nothing unless the parameters ask for 1400, and it also stops when
            // no company product has a participation item code.
            if (!parametros.EscriturarRegistro1400)
                return;

            var listProdutoEmpresa = _listProdutoEmpresa.OfType<ProdutoEmpresa>().Where(x => x.CodigoItemIndiceParticipacaoMunicipio.IsNotNull()).ToListEmptyWhenNull();

            if (!listProdutoEmpresa.Any())
                return;

            #region Registro1400

            // Only incoming movements that are invoices are considered, and items whose product is
            // not in the filtered product list are skipped.
            var movEntradaNotaFiscal = _movimentacaoEntradasSaidas.OfType<IMovimentacaoEntrada>().OfType<NotaFiscal>();
            foreach (var notaFiscal in movEntradaNotaFiscal)
            {
                foreach (var item in notaFiscal.Itens)
                {
                    // The product is matched on ProdutoServicoId against the item's ProdutoId; the
                    // first match wins.
                    var produtoEmpresa = listProdutoEmpresa.FirstOrDefault(x => x.ProdutoServicoId == item.ProdutoId);

                    if (produtoEmpresa.IsNotNull())
                    {
                        var registro1400 = spedFiscal.Arquivo.Versao.Bloco1.Registro1001.CriarRegistro1400();
                        registro1400.COD_ITEM_IPM = produtoEmpresa.CodigoItemIndiceParticipacaoMunicipio;
                        // The municipality is the IBGE code of the main address of the invoice's
                        // counterpart.
                        registro1400.MUN = notaFiscal.Pessoa.EnderecoPrincipal.Municipio.CodigoIbge;
                        registro1400.VALOR = item.Total;

                        // Before adding a record, the method looks for an existing 1400 with the
                        // same item code and municipality among those already on 1001. If one is
                        // found, this item's total is added to it instead of creating a duplicate.
                        // For example, items of 100 and 50 for the same code and municipality end
                        // as one record with VALOR 150.
                        var registro1400Validar = spedFiscal.Arquivo.Versao.Bloco1.Registro1001.Registro1400.FirstOrDefault(x =>
                            registro1400.COD_ITEM_IPM == x.COD_ITEM_IPM &&
                            registro1400.MUN == x.MUN);
                        
                        if (registro1400Validar.IsNotNull())
                        {
                            registro1400Validar.VALOR = registro1400Validar.VALOR + registro1400.VALOR;
                            continue;
                        }

                        spedFiscal.Arquivo.Versao.Bloco1.Registro1001.AdicionarRegistro1400(registro1400);
                    }
                }
            }
            #endregion Registro1400
        }

        /// <summary>
        /// Validar se pessois possuem saídas com formas de pagamento (RegistroCommon 1600)
        /// </summary>
        /// <param name="spedFiscal">Arquivo SPED Fiscal</param>
        /// <param name="parametros">Parâmetros do arquivo SPED Fiscal</param>
        private void CriarRegistro1600(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, ParametrosArquivoSpedFiscal parametros)
        {
            #region Declaracoes
            #endregion Declaracoes

            #region Exceptions
            // The method returns at once when the period's final date falls after the year checked
            // here, so 1600 is only produced for earlier periods.
            if (parametros.DataFinal.Date.Year > 2021)
                return;
            #endregion Saida

            #region Registro1600
            // Takes payment movements that are not cancelled and whose Final date lies within the
            // period, both ends included. It then expands their card payment items into outgoing
            // entries and keeps only the entries with a reference person.
            var movsSaidas = _movimentacaoEntradasSaidas.OfType<IMovimentacaoPagamento>().Where(x =>
                x.Status != StatusMovimentacao.Cancelado && x.Final >= parametros.DataInicial &&
                x.Final <= parametros.DataFinal).ToListEmptyWhenNull().SelectMany(x => x.ItensPagamentoCartao).SelectMany(x => x.Saidas).Where(x => x.PessoaReferencia != null).ToListEmptyWhenNull();

            if (!movsSaidas.Any())
                return;

            // Entries are grouped by the reference person's Id, and credits and debits are summed
            // per group. The Pessoa used for Bloco 0 is taken from the first entry of each group.
            var pessoasRegistros1600 = movsSaidas.GroupBy(x => new { x.PessoaReferencia.Id })
                .Select(x => new
                {
                    PessoaReferencia = x.Key.Id,
                    x.First().Pessoa,
                    Credito = x.Sum(a => a.Credito),
                    Debito = x.Sum(a => a.Debito)
                }).ToListEmptyWhenNull();

            foreach (var pessoaRegistro1600 in pessoasRegistros1600)
            {
                // The participant is passed to Bloco 0 for a 0150 entry before the 1600 is
                // written. COD_PART is built from the reference person's Id, not from that Pessoa.
                ArquivoSpedFiscalBloco0.CriarRegistro0150(pessoaRegistro1600.Pessoa, spedFiscal, default(DateTime));

                var registro1600 = spedFiscal.Arquivo.Versao.Bloco1.Registro1001.CriarRegistro1600();
                registro1600.COD_PART = pessoaRegistro1600.PessoaReferencia.ToStringEmptyWhenDefault();
                registro1600.TOT_CREDITO = pessoaRegistro1600.Credito;
                registro1600.TOT_DEBITO = pessoaRegistro1600.Debito;
                spedFiscal.Arquivo.Versao.Bloco1.Registro1001.AdicionarRegistro1600(registro1600);
            }
            #endregion
        }

        #endregion Metodos
    }
}
