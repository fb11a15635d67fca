/*
 * Renders a table or account check slip for a company that uses a non-fiscal emitter and returns
 * it as a base64 PNG. ObterImpressaoMesaContaEmissorNaoFiscal loads the company, its configuration
 * and the slip items, then passes them to GerarImpressoMesaContaCliente. That method builds the
 * print model with totals, grouped or ungrouped lines and the unused credit. The caller then picks
 * a report layout by roll size, renders it into memory and encodes it. Any exception is logged and
 * turns into a null result.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraPrinting;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Execptions;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Alertas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Assinantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Assinantes.OnlineDbs;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Banncos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Cores;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.FormasPagamentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Massas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Mensagems;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.PrecosCombustiveis;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes.Logs;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Senhas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos;
using MelriRa.Domain.Main.Services.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Converter;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.MesaContaCliente;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MoreLinq;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class RestauranteAppService : IRestauranteAppService
    {

        #region [ Methods ]

        /// <summary>
        /// Returns null instead of throwing whenever any step fails, so callers must check for null
        /// before reading RelatorioBase64.
        /// </summary>
        private async Task<Impressao> ObterImpressaoMesaContaEmissorNaoFiscal(string idEmpresa, long mesaConta, TamanhoBobina tamanhoBobina)
        {
            try
            {
                // ObjectId.Parse throws on a malformed id; that exception lands in the catch below
                // and the method returns null.
                var empresa = _pessoaRepositoryRead.GetById(ObjectId.Parse(idEmpresa));
                var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);
                var itens = await ObterItensParaImprimirConferenciaMesaContaEmissorNaoFiscal(mesaConta, idEmpresa);

                string tipoRestaurante;

                // The activity branch is tried first as Restaurante, then as Hotel, and each ??=
                // only assigns while the value is still null, so a company with neither branch
                // gets the fallback text.
                tipoRestaurante = empresa.To<Emitente>()?.RamoAtividade?.To<Infrastructure.Crosscutting.Model.RamosAtividade.Restaurante>()?.TipoMesaContaCliente.RetornarDescricao();
                tipoRestaurante ??= empresa.To<Emitente>()?.RamoAtividade?.To<Hotel>()?.TipoMesaContaCliente.RetornarDescricao();
                tipoRestaurante ??= "Não identificado";

                // The restaurant type travels to the report as a single named parameter, titled
                // TipoRestaurante, beside the print model.
                var parametro = new Parametro();
                parametro.Titulo = "TipoRestaurante";
                parametro.Valor = tipoRestaurante;

                var impresso = await GerarImpressoMesaContaCliente(itens, mesaConta, empresa, configuracao);

                // Only BI57Mm selects the narrow layout; every other roll size falls through to
                // the 79/80 mm layout, and both receive the same image, arguments and parameters.
                Infrastructure.Crosscutting.Mvvm.Interfaces.IRelatorio relatorio = tamanhoBobina == TamanhoBobina.BI57Mm ?
                    (Infrastructure.Crosscutting.Mvvm.Interfaces.IRelatorio)new ImpressoMesaContaCliente56Mm57Mm58Mm(empresa.Imagem, 25, true)
                    {
                        Parametros = new Parametros
                        {
                            Objeto = impresso,
                            ListaDeParametros = new List<IParametro> { parametro }
                        }
                    } :
                    new ImpressoMesaContaCliente79Mm80Mm(empresa.Imagem, 25, true)
                    {
                        Parametros = new Parametros
                        {
                            Objeto = impresso,
                            ListaDeParametros = new List<IParametro> { parametro }
                        }
                    };

                using MemoryStream stream = new MemoryStream();
                {
                    // The report is rendered at resolution 600 as PNG into the memory stream that
                    // is encoded below.
                    relatorio.Processar().ExportToImage(stream, new ImageExportOptions { Resolution = 600, Format = ImageFormat.Png });

                    // In the test environment the report is processed a second time and also
                    // written to disk, with the number zero-padded to three digits, so table 7
                    // becomes CONFERENCIA_007.jpg.
                    if (AmbienteTeste.IsValid)
                    {
                        relatorio.Processar().ExportToImage($@"C:\CONFERENCIA_{mesaConta:000}.jpg", new ImageExportOptions { Resolution = 600, Format = ImageFormat.Png });
                    }

                    return new Impressao
                    {
                        RelatorioBase64 = Convert.ToBase64String(stream.GetBuffer())
                    };

                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged; the stack trace is not passed on.
                LoggerFactory.CreateLog().LogError("Erro ao gerar impressão base64", new string[] { e.Message });

            }

            // Reached only after an exception, since the try block always returns.
            return null;
        }

        /// <summary>
        /// Expects at least one item, because the header fields for table, person name, CPF and
        /// mobile are read from the first item without a null check.
        /// </summary>
        private async Task<IImpressoMesaContaCliente> GerarImpressoMesaContaCliente(IEnumerable<ItemMesaContaDto> itens, long numeroMesaConta, Pessoa empresa, Configuracao configuracao)
        {
            // Blank waiter references are skipped and duplicates removed, so all waiter names are
            // fetched in one GetIn lookup and then joined with "/".
            var garconsIds = itens.Where(x => !string.IsNullOrEmpty(x.GarcomReferencia)).Select(x => HelperObjectId.TryParseReferencia(x.GarcomReferencia)).Distinct();
            var usuariosEnvolvidos = _pessoaRepositoryRead.GetIn(x => x.Id, garconsIds);

            // Every total ignores cancelled items. For example, lines of 2 × 10.00 and 1 × 5.50
            // plus a cancelled 1 × 8.00 give TotalProdutos 25.50. MesaQuarto is "Mesa" only for a
            // Restaurante branch, and the footer message falls back to an empty string when any
            // part of its configuration path is null.
            var impressoMesaContaCliente = new Infrastructure.Crosscutting.Report.Models.ImpressoMesaContaCliente
            {
                Emitente = empresa.Nome,
                Cnpj = empresa.CpfCnpjFormatado,
                MesaContaCliente = numeroMesaConta,
                TotalProdutos = (decimal)itens.Where(x => !x.Cancelado).Sum(i => i.Quantidade * i.ValorUnitario).TruncarDuasCasasDecimais(),
                TotalAdicionais = itens.Where(x => !x.Cancelado).Sum(i => i.TotalAdicionais).TruncarDuasCasasDecimais(),
                TotalComissao = itens.Where(x => !x.Cancelado).Sum(item => item.ValorComissao),
                Itens = new List<IImpressoMesaContaClienteItem>(),
                NumeroMesa = itens.FirstOrDefault().NumeroMesa,
                PessoaNome = itens.FirstOrDefault().PessoaNome,
                PessoaCpf = itens.FirstOrDefault().PessoaCpf,
                PessoaCelular = itens.FirstOrDefault().PessoaCelular,
                GarconsEnvolvidos = string.Join("/", usuariosEnvolvidos.Select(x => x.Nome)),
                MesaQuarto = empresa.To<Emitente>().RamoAtividade.Is<Infrastructure.Crosscutting.Model.RamosAtividade.Restaurante>() ? "Mesa" : "Quarto",
                MensagemRodapeConferenciaMesaConta = configuracao?.Saida?.MensagemRodapeConferenciaMesaConta?.Valor ?? string.Empty,
                TaxaEntrega = (decimal)itens.Where(x => !x.Cancelado).Sum(i => i.Frete).TruncarDuasCasasDecimais(),
                Desconto = (decimal)itens.Where(x => !x.Cancelado).Sum(i => i.DescontoPedirMenu).TruncarDuasCasasDecimais(),
                CouvertArtistico = configuracao.Saida.CouvertArtistico.Valor
            };

            // Grouping applies only when the setting is explicitly true; a missing setting or null
            // value takes the ungrouped path.
            if (configuracao.Saida?.AgruparItensConferenciaMesaContaCliente?.Valor == true)
            {
                // Active items with no add-ons are merged by code, description and unit price. For
                // example, two lines of code 10 at 4.00 with quantities 1 and 2 become one line
                // with quantity 3 and total 12.00, stamped with the last line's time.
                foreach (var grupo in itens.Where(a => !a.Cancelado && !a.Adicionais.Any())
                    .GroupBy(grupo => new { grupo.Codigo, grupo.Descricao, grupo.ValorUnitario }, (key, group) => new ImpressoMesaContaClienteItem
                    {
                        Codigo = key.Codigo,
                        Descricao = key.Descricao,
                        Unitario = key.ValorUnitario,
                        Quantidade = group.Sum(a => a.Quantidade),
                        Total = (decimal)group.Sum(a => a.Quantidade * key.ValorUnitario).TruncarDuasCasasDecimais(),
                        DataHoraInclusao = group.LastOrDefault().DataHora
                    }))
                {
                    impressoMesaContaCliente.Itens.Add(grupo);
                }

                // Items that carry add-ons are kept as separate lines, because their add-ons
                // differ and would be lost by merging; cancelled ones are filtered out here too.
                AdicionarItensSemAgrupamento(itens.Where(a => !a.Cancelado && a.Adicionais.Any()), impressoMesaContaCliente);
            }
            else
            {
                // Without grouping, the full item list, cancelled items included, is handed over
                // unfiltered.
                AdicionarItensSemAgrupamento(itens, impressoMesaContaCliente);
            }

            // The unused credit for this table or account is summed into TotalCreditosAdicionados,
            // and a null result counts as 0.
            await ObterMesaContaCreditoNaoUtilizado(new List<long> { numeroMesaConta }, false, empresa.Id.ToString())
                .ContinueWith(task => impressoMesaContaCliente.TotalCreditosAdicionados = task.Result?.Sum(x => x.Valor) ?? 0);

            return impressoMesaContaCliente;
        }
        #endregion
    }
}
