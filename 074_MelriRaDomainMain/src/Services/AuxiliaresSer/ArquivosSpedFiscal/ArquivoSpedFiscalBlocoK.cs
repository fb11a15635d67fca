/*
 * Builds block K of a SPED Fiscal file from an inventory supplier, a set of disassembly orders and
 * a set of production orders, all passed in through Init. CriarBlocoK stores the file factory and
 * the generation parameters in fields, and CriarBloco reads them to write K001, then optionally
 * K010 and K100, then K990. K100 receives K200 stock balances, K210/K215 disassemblies and
 * K230/K235 production orders, depending on the layout indicator. Each product written into block
 * K also gets a 0200 record through ArquivoSpedFiscalBloco0, so both blocks are filled in the same
 * _spedFiscal object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    /// <summary>
    /// Classe com regras referentes ao bloco K do Arquivo do Sped Fiscal.
    /// </summary>
    public class ArquivoSpedFiscalBlocoK
    {
        /// <summary>
        /// The delegate is invoked only when K200 records are built, so the inventory is loaded
        /// only for layouts that write K200.
        /// </summary>
        private readonly Func<Inventario> _obterInventario;
        /// <summary>
        /// Both sequences are enumerated by Any() and again by foreach, so a lazy query behind them
        /// is evaluated more than once.
        /// </summary>
        private readonly IEnumerable<OrdemProducao> _desmontagens;
        private readonly IEnumerable<OrdemProducao> _ordensProducao;
        /// <summary>
        /// Set on each CriarBlocoK call and read by every private method, so CriarBlocoK must run
        /// before any of them.
        /// </summary>
        private ParametrosArquivoSpedFiscal _parametros;
        private IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> _spedFiscal;

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="ArquivoSpedFiscalBlocoK"/>.
        /// </summary>
        public ArquivoSpedFiscalBlocoK()
        {
        }

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="ArquivoSpedFiscalBlocoK"/>.
        /// </summary>
        /// <param name="obterInventario">Dados do inventário.</param>
        /// <param name="desmontagens">Dados das desmontagens de produtos.</param>
        /// <param name="ordensProducao">Dados de ordens de produtos de industrialização.</param>
        private ArquivoSpedFiscalBlocoK(Func<Inventario> obterInventario, IEnumerable<OrdemProducao> desmontagens, IEnumerable<OrdemProducao> ordensProducao)
        {
            this._obterInventario = obterInventario;
            this._desmontagens = desmontagens;
            this._ordensProducao = ordensProducao;
        }

        /// <summary>
        /// Inicia uma nova instância da classe <see cref="ArquivoSpedFiscalBlocoK"/>.
        /// </summary>
        /// <param name="obterInventario">Dados do inventário.</param>
        /// <param name="desmontagens">Dados das desmontagens de produtos.</param>
        /// <param name="ordemProducao">Dados de ordens de produtos de industrialização.</param>
        public static ArquivoSpedFiscalBlocoK Init(Func<Inventario> obterInventario, IEnumerable<OrdemProducao> desmontagens, IEnumerable<OrdemProducao> ordemProducao)
        {
            // The three data sources are assigned only here, through the private constructor.
            return new ArquivoSpedFiscalBlocoK(obterInventario, desmontagens, ordemProducao);
        }


        /// <summary>
        /// Método para gerar o bloco K do Sped Fiscal.
        /// </summary>
        /// <param name="spedFiscal">Objeto Sped Fiscal com os dados do bloco.</param>
        /// <param name="parametros">Parametros de geração do Sped Fiscal.</param>
        public virtual void CriarBlocoK(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, ParametrosArquivoSpedFiscal parametros)
        {
            // Fields are assigned first because CriarBloco and every record method below read them
            // instead of taking parameters.
            _parametros = parametros;
            _spedFiscal = spedFiscal;
            CriarBloco();
        }

        /// <summary>
        /// Regras para geração do bloco K do Sped Fiscal.
        /// </summary>
        private void CriarBloco()
        {
            // If the file version has no block K, nothing is written, not even K001 or K990.
            if (_spedFiscal.Arquivo.Versao.BlocoK.IsNull())
                return;

            // K001 must exist before K010 and K100, because both are created from RegistroK001.
            _spedFiscal.Arquivo.Versao.BlocoK.CriarRegistroK001();

            var data = _parametros.DataFinal;
            data = data.Date;
            // The year is compared on the final date. A period ending 2023-01-31 writes K010, and
            // one ending 2022-12-31 does not.
            if (data.Year > 2022)
                CriarRegistroK010();

            // For any other preponderant activity, the block holds only K001, the optional K010,
            // and K990.
            if (_parametros.AtividadePreponderanteSpedFiscal == AtividadePreponderanteSpedFiscal.IndustrialOuEquiparada)
                CriarRegistroK100();

            // The closing record is created last, after all child records have been added.
            _spedFiscal.Arquivo.Versao.BlocoK.CriarRegistroK990();
        }

        /// <summary>
        /// Método para criar o registro K010.
        /// </summary>
        private void CriarRegistroK010()
        {
            var registro = (IRegistroK010)_spedFiscal.Arquivo.Versao.BlocoK.RegistroK001.CriarRegistroK010();
            // This is the same indicator that CriarRegistroK100 uses to choose which child records
            // to write.
            registro.IND_TP_LEIAUTE = _parametros.IndicadorTipoLayoutAdotadoBlocoK;

            _spedFiscal.Arquivo.Versao.BlocoK.RegistroK001.AdicionarRegistroK010(registro);
        }

        /// <summary>
        /// Método para criar o registro K100.
        /// </summary>
        private void CriarRegistroK100()
        {
            var registro = (IRegistroK100)_spedFiscal.Arquivo.Versao.BlocoK.RegistroK001.CriarRegistroK100();
            // K100 spans the whole generation period, from DataInicial to DataFinal.
            registro.DT_INI = _parametros.DataInicial;
            registro.DT_FIN = _parametros.DataFinal;

            // The complete layout writes K200, K210 and K230. The simplified and restricted
            // layouts write only K200. Any other indicator value leaves K100 with no children.
            if (_parametros.IndicadorTipoLayoutAdotadoBlocoK == IndicadorTipoLayoutAdotadoBlocoK.LeiauteCompleto)
            {
                CriarRegistroK200(registro);
                CriarRegistroK210(registro);
                CriarRegistroK230(registro);
            }
            else if (_parametros.IndicadorTipoLayoutAdotadoBlocoK == IndicadorTipoLayoutAdotadoBlocoK.LeiauteSimplificado
                     || _parametros.IndicadorTipoLayoutAdotadoBlocoK == IndicadorTipoLayoutAdotadoBlocoK.LeiauteRestritoSaldosEstoque)
            {
                CriarRegistroK200(registro);
            }

            // K100 is added only after all its children are attached.
            _spedFiscal.Arquivo.Versao.BlocoK.RegistroK001.AdicionarRegistroK100(registro);
        }

        /// <summary>
        /// Método para criar os registros K200.
        /// </summary>
        /// <param name="registroK100">Registro k100 de referencia.</param>
        private void CriarRegistroK200(IRegistroK100 registroK100)
        {
            var inventario = _obterInventario();

            // Inventory items whose type code is not in this list are not written to K200.
            var tiposItem = new List<int> { 0, 1, 2, 3, 4, 5, 10 };

            //Validar tipos de itens.
            var itensSemTipo = inventario.Itens.Where(x => x.ProdutoEmpresa.ProdutoServico.TipoItem.IsNull());
            if (itensSemTipo.Any())
            {
                var itens = string.Join(Environment.NewLine, itensSemTipo.Select(x => x.CodigoInterno + "-" + x.Descricao));

                throw new Exception(string.Format("Os seguintes produtos não possuem tipo do item informado, verifique!\n{0}", itens));
            }

            foreach (var item in inventario.Itens.Where(x => tiposItem.Contains(x.ProdutoEmpresa.Produto.TipoItem.Codigo)))
            {
                var registro = (IRegistroK200)registroK100.CriarRegistroK200();
                // Every balance is dated at the period end DataFinal, whatever the inventory date.
                registro.DT_EST = _parametros.DataFinal;
                registro.COD_ITEM = item.ProdutoEmpresa.ProdutoServico.CodigoInterno.ToStringOrEmpty();
                registro.QTD = item.Quantidade;

                registroK100.AdicionarRegistroK200(registro);

                // The item is also registered in block 0, using the inventory variant of 0200.
                ArquivoSpedFiscalBloco0.CriarRegistro0200Inventario(item, _parametros, _spedFiscal);
            }
        }

        /// <summary>
        /// Método para criar os registros K210 e K215.
        /// </summary>
        /// <param name="registroK100">Registro k100 de referencia.</param>
        private void CriarRegistroK210(IRegistroK100 registroK100)
        {
            // With no disassemblies, K100 gets no K210 records.
            if (!_desmontagens.Any()) return;

            foreach (var desmontagem in _desmontagens)
            {
                var registroK210 = (IRegistroK210)registroK100.CriarRegistroK210();
                registroK210.DT_INI_OS = desmontagem.Desmontagem.DataHoraInicio;
                // An end after the period's final date is written as DateTime.MinValue. The
                // comparison includes the time, so if DataFinal is 31 Jan 00:00, an end on 31 Jan
                // 15:00 also becomes MinValue.
                registroK210.DT_FIN_OS = desmontagem.Desmontagem.DataHoraFim > _parametros.DataFinal ? DateTime.MinValue : desmontagem.Desmontagem.DataHoraFim;
                registroK210.COD_DOC_OS = desmontagem.Numero.ToStringOrEmpty();
                registroK210.COD_ITEM_ORI = desmontagem.Desmontagem.ProdutoProduzido.ProdutoEmpresa.Produto.CodigoInterno.ToStringOrEmpty();
                // The origin quantity comes from the stock movement of the produced product.
                registroK210.QTD_ORI = desmontagem.Desmontagem.ProdutoProduzido.Estoque.Quantidade;

                ArquivoSpedFiscalBloco0.CriarRegistro0200(desmontagem.Desmontagem.ProdutoProduzido.ProdutoEmpresa, _parametros, _spedFiscal);

                // The cast reaches the component list; a Desmontagem of another runtime type
                // raises InvalidCastException.
                foreach (var item in ((Desmontagem)desmontagem.Desmontagem).Itens)
                {
                    var registroK215 = (IRegistroK215)registroK210.CriarRegistroK215();
                    registroK215.COD_ITEM_DES = item.ProdutoEmpresa.Produto.CodigoInterno.ToStringOrEmpty();
                    registroK215.QTD_DES = item.Estoque.Quantidade;

                    // For a period ending in 2021, each component's 0200 is written together with
                    // 0210; other years write 0200 only.
                    if (_parametros.DataFinal.Date.Year.Equals(2021))
                        ArquivoSpedFiscalBloco0.CriarRegistro0200Com0210(item.ProdutoEmpresa, _parametros, _spedFiscal);
                    else
                        ArquivoSpedFiscalBloco0.CriarRegistro0200(item.ProdutoEmpresa, _parametros, _spedFiscal);

                    registroK210.AdicionarRegistroK215(registroK215);
                }

                registroK100.AdicionarRegistroK210(registroK210);
            }
        }

        /// <summary>
        /// Método para criar os registros K230 e K235.
        /// </summary>
        /// <param name="registroK100">Registro k100 de referencia.</param>
        private void CriarRegistroK230(IRegistroK100 registroK100)
        {
            if (!_ordensProducao.Any()) return;

            // Only orders whose produced product has type code 3 or 4 produce K230; all other
            // orders are skipped.
            foreach (var ordemProducao in _ordensProducao.Where(x => x.ProdutoProduzido.Produto.TipoItem.Codigo == 3 || x.ProdutoProduzido.Produto.TipoItem.Codigo == 4))
            {
                // This variable is reused, first for the per-item records and then for the summed
                // records.
                IRegistroK235 registroK235 = null;
                var registroK230 = (IRegistroK230)registroK100.CriarRegistroK230();
                registroK230.DT_INI_OP = ordemProducao.ObterDataInicio();
                // The same end-date rule as K210 applies, using ObterDataFim, which is evaluated
                // up to twice.
                registroK230.DT_FIN_OP = ordemProducao.ObterDataFim() > _parametros.DataFinal ? DateTime.MinValue : ordemProducao.ObterDataFim();
                registroK230.COD_DOC_OP = ordemProducao.Numero.ToStringOrEmpty();
                registroK230.COD_ITEM = ordemProducao.ProdutoProduzido.Produto.CodigoInterno.ToStringOrEmpty();
                registroK230.QTD_ENC = ordemProducao.ObterQuantidadeProduzida();

                ArquivoSpedFiscalBloco0.CriarRegistro0200(ordemProducao.ProdutoProduzido, _parametros, _spedFiscal);

                // These per-item records are never attached to K230. They only feed the grouping
                // below, and only the summed records are added.
                var listK235 = new List<IRegistroK235>();
                // Only steps concluded on or before the period end contribute consumption.
                foreach (var etapa in ordemProducao.Etapas.Where(ComandaFechada))
                {
                    foreach (var item in etapa.Itens)
                    {
                        // Items without ProdutoEmpresa are skipped entirely, with no K235 and no
                        // 0200.
                        if (item.To<IItemOrdemProducao>().ProdutoEmpresa.IsNull())
                            continue;

                        registroK235 = (IRegistroK235)registroK230.CriarRegistroK235();
                        registroK235.COD_ITEM = item.CodigoInterno.ToStringOrEmpty();
                        registroK235.DT_SAIDA = etapa.DataHoraFim;
                        // The stock movement quantity is used when a movement exists; otherwise
                        // the item's own quantity is used.
                        registroK235.QTD = item.Estoque?.Quantidade ?? item.Quantidade;

                        // The substitute code is set only for ItemEstoqueOrdemProducao items with
                        // a substitute; otherwise it is left as created.
                        if (item.To<ItemEstoqueOrdemProducao>().IsNotNull() && item.To<ItemEstoqueOrdemProducao>().SubstituidoProdutoEmpresa.IsNotNull())
                            registroK235.COD_INS_SUBST = item.To<ItemEstoqueOrdemProducao>().SubstituidoProdutoEmpresa.Produto.CodigoInterno;

                        listK235.Add(registroK235);

                        ArquivoSpedFiscalBloco0.CriarRegistro0200(item.To<IItemOrdemProducao>().ProdutoEmpresa, _parametros, _spedFiscal);
                    }
                }

                // Records are merged by item code, exit day (time dropped) and substitute code,
                // using value equality of the Tuple. For example, code 10 exiting on 5 Mar at
                // 08:00 with quantity 2 and at 17:00 with quantity 3 becomes one K235 dated 5 Mar
                // with quantity 5.
                var listSums = listK235.GroupBy(
                    a => new Tuple<string, DateTime, string>(a.COD_ITEM, a.DT_SAIDA.Date, a.COD_INS_SUBST),
                    (key, group) =>
                    {
                        // The group is materialized once, so summing does not enumerate it again.
                        var idd = group as IRegistroK235[] ?? group.ToArray();
                        return new { Codigo = key.Item1, Data = key.Item2, CodigoSubstituto = key.Item3, Qtde = idd.Sum(c => c.QTD) };
                    })
                    .ToList();


                // One K235 is written per group, in the order each key first appeared.
                foreach (var soma in listSums)
                {
                    registroK235 = (IRegistroK235)registroK230.CriarRegistroK235();
                    registroK235.COD_ITEM = soma.Codigo.ToStringOrEmpty();
                    registroK235.DT_SAIDA = soma.Data;
                    registroK235.QTD = soma.Qtde;
                    registroK235.COD_INS_SUBST = soma.CodigoSubstituto;

                    registroK230.AdicionarRegistroK235(registroK235);
                }

                // K230 is added even when no closed step produced any K235.
                registroK100.AdicionarRegistroK230(registroK230);
            }
        }

        #region Métodos Auxiliares

        private bool ComandaFechada(EtapaOrdemProducao a)
        {
            // The time of day is included, so a step ending after a DataFinal held at midnight is
            // excluded even on that same day.
            return a.Concluida && a.DataHoraFim <= _parametros.DataFinal;
        }

        #endregion
    }
}
