/*
 * Fills child records of a 0200 item record from a company product: 0205 records for earlier
 * changes to its code or description, and a 0206 record with its fuel code. For 0205, changes
 * ending before the period end are selected, unstamped ones get the period start as bookkeeping
 * date and are saved back, and then repeated and chained changes are collapsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg;
using MelriRa.Dtos.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.DFe.Sped;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Helpers;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBloco0
    {
        private void GerarRegistro0205(ParametrosArquivoSpedFiscal parametros, IProdutoServicoEmpresa produtoServicoEmpresa, IRegistro0200 registro0200)
        {
            produtoServicoEmpresa.ToDo<IProdutoServicoEmpresa>(p =>
            {
                var alteracoes = p.ProdutoServico.Alteracoes.ToListEmptyWhenNull();

                // Keeps changes ending strictly before the period end that were either never
                // bookkept (null or MinValue) or bookkept on or after the period start.
                Func<ProdutoServicoAlteracaoCadastro, bool> where = x =>
                {
                    if (!(x.DataFim.Date < parametros.DataFinal.Date))
                        return false;

                    if (x.DataEscrituracaoSpedFiscal.IsNull())
                        return true;

                    if (x.DataEscrituracaoSpedFiscal == DateTime.MinValue)
                        return true;

                    return x.DataEscrituracaoSpedFiscal >= parametros.DataInicial;
                };

                Func<ProdutoServicoAlteracaoCadastro, bool> whereSPed = x => x.DataEscrituracaoSpedFiscal != parametros.DataInicial;

                var alteracoesUnica = alteracoes.Where(where);

                // ToList fixes this set before stamping; the lazy query would drop stamped changes
                // once their date equals the period start.
                var alteracoesSemDataEscrituracao = alteracoesUnica.Where(whereSPed).ToList();

                //atualiza as datas que nao tem data de escrituracao
                foreach (var alteracaoSemData in alteracoesSemDataEscrituracao)
                    alteracaoSemData.SetarDataEscrituracaoSpedFiscal(parametros.DataInicial);

                // The whole change list is written back so the stamps persist, and nothing is
                // written when no change was stamped.
                if (alteracoesSemDataEscrituracao.Any())
                    _produtoServicoRepositoryWrite.AtualizarCampo<IEnumerable<ProdutoServicoAlteracaoCadastro>>(produtoServicoEmpresa.ProdutoServico.Id, x => x.Alteracoes, alteracoes.AsEnumerable());

                // For equal start and end dates only the last change in list order is kept.
                alteracoesUnica = alteracoesUnica.GroupBy(x => new { DataInicio = x.DataInicio.Date, DataFim = x.DataFim.Date }).Select(x => x.Last());

                var alteracoesSped = alteracoesUnica.ToList();
                for (var i = 0; i < alteracoesSped.Count; i++)
                {
                    var alteracao = alteracoesSped[i];

                    // A change is skipped when the next one has the same concrete type and starts
                    // the day it ends, so code changes on days 1–10 and 10–20 emit only the 10–20
                    // record.
                    if (alteracoesSped.Count - 1 != i
                        && alteracoesSped[i].GetType() == alteracoesSped[i + 1].GetType()
                        && alteracao.DataFim.Date == alteracoesSped[i + 1]?.DataInicio.Date)
                        continue;

                    var registro0205 = registro0200.CriarRegistro0205();

                    // Only code changes set COD_ANT_ITEM, only description changes set
                    // DESCR_ANT_ITEM.
                    alteracao.ToDo<ProdutoServicoAlteracaoCadastroCodigo>(x => registro0205.COD_ANT_ITEM = x.ValorAnterior);
                    alteracao.ToDo<ProdutoServicoAlteracaoCadastroDescricao>(x => registro0205.DESCR_ANT_ITEM = x.ValorAnterior);

                    //tratar as datas inicio e fim
                    registro0205.DT_INI = alteracao.DataInicio;
                    registro0205.DT_FIM = alteracao.DataFim;

                    registro0200.AdicionarRegistro0205(registro0205);
                }
            });
        }

        private void GerarRegistro0206(IRegistro0200 registro0200, IProdutoServicoEmpresa produtoServicoEmpresa)
        {
            produtoServicoEmpresa.ToDo<IProdutoServicoEmpresa>(p =>
            {
                var registro0206 = registro0200.CriarRegistro0206();
                // COD_COMB is the string form of the product's ToCombustivel result.
                registro0206.COD_COMB = p.ToCombustivel().ToString();
                registro0200.AdicionarRegistro0206(registro0206);
            });
        }
    }
}
