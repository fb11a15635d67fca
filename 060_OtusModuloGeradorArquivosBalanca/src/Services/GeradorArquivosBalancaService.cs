/*
 * Builds the import files that label scales load, for the scale brand chosen in the request, from
 * the weighable products and kits of one price table. Gerar pulls products and kits through remote
 * module calls and merges them. If the merged list is empty it returns a failure. Otherwise it
 * derives department and tare lists, fetches the nutrition and extra-data records the products
 * refer to, and dispatches on the brand to one or more writers. Each writer fills a file from
 * these instance fields and saves it through SalvarComRetry. All run state sits in fields that
 * every call to Gerar overwrites, and any exception becomes a failed result instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Elgin;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Filizola;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Elgin;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Filizola;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Systel;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Urano;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Systel;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Urano;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.TiposInformacaoCodigoBarra;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GeradorArquivosBalanca.Services
{
    public class GeradorArquivosBalancaService : IGeradorArquivosBalancaService
    {
        /// <summary>
        /// Number of save attempts per file in SalvarComRetry. With 3 attempts there are at most
        /// two waits before the last exception is rethrown.
        /// </summary>
        private const int TentativasSalvar = 3;
        /// <summary>
        /// Pause in milliseconds after each failed save except the last. With 3 attempts a file
        /// that fails twice and then saves adds about 4 seconds to the run.
        /// </summary>
        private const int DelayEntreTentativasMs = 2000;

        /// <summary>
        /// Channel to the remote module services. Every fetch in this class goes through Canal:
        /// products, kits, nutrition, extra data and the barcode configuration.
        /// </summary>
        private readonly IWService _service;

        /// <summary>
        /// Request of the current run, set at the start of Gerar. The writers read the brand,
        /// department mode, Alnolor standard and the packing-date flag from it.
        /// </summary>
        private GeradorArquivoBalancaDto _dto;

        /// <summary>
        /// Target directory set on every file this run writes.
        /// </summary>
        private string _diretorio;

        /// <summary>
        /// Weighable products followed by kits, built in Gerar. It is the source of every item file
        /// and of the derived department, tare, nutrition and extra-data lists.
        /// </summary>
        private IEnumerable<ProdutoServicoGeradorArquivoBalancaDto> _listaProdutoServicoEmpresa;

        /// <summary>
        /// Departments derived from distinct subgroup descriptions, coded 1, 2, 3 in order of first
        /// appearance.
        /// </summary>
        private List<Departamento> _listaDepartamentos;

        /// <summary>
        /// Tares derived from the distinct nonzero tare weights, coded 1 upward from the lightest.
        /// </summary>
        private List<Tara> _listaTaras;

        /// <summary>
        /// Nutrition records returned for the references on the products. Items match them by Id
        /// and write their Codigo.
        /// </summary>
        private IEnumerable<InformacaoNutricionalDto> _listaInformacoesNutricionais;

        /// <summary>
        /// Extra-data records returned for the references on the products, matched by Id the same
        /// way as nutrition.
        /// </summary>
        private IEnumerable<InformacaoExtraDto> _listaInformacoesExtras;

        public GeradorArquivosBalancaService(IWService service)
        {
            _service = service;
        }

        /// <summary>
        /// Runs Gerar on a task started by Task.Factory.StartNew. Gerar catches every exception, so
        /// the task completes with a result whose Sucesso flag carries the outcome rather than
        /// faulting.
        /// </summary>
        public Task<ResultadoGeracaoArquivosBalanca> GerarAsync(GeradorArquivoBalancaDto dto, string diretorio)
        {
            return Task.Factory.StartNew(() => Gerar(dto, diretorio));
        }

        /// <summary>
        /// Sequence is fetch, validate, fill the derived lists, then write the files for the brand.
        /// The fill steps must come before any writer because the writers only read those fields.
        /// </summary>
        private ResultadoGeracaoArquivosBalanca Gerar(GeradorArquivoBalancaDto dto, string diretorio)
        {
            try
            {
                _dto = dto;
                _diretorio = diretorio;

                // Fetches the weighable products of the request's price table. The call returns a
                // task whose Result blocks this worker thread until the remote answer arrives.
                var produtoServicoEmpresaPesaveis = _service.Canal<IProdutoServicoModuleService, Task<IEnumerable<ProdutoServicoGeradorArquivoBalancaDto>>>(async servico => await servico.ObterProdutoServicoEmpresaPesaveis(_dto.TabelaPreco.Id)).Result.ToListEmptyWhenNull();

                // Kits for the same price table are fetched the same way and appended after the
                // products. Every item file therefore lists products first, then kits.
                var produtoServicoEmpresaKits = _service.Canal<IKitModuleService, Task<IEnumerable<ProdutoServicoGeradorArquivoBalancaDto>>>(async servico => await servico.ObterKitsParaBalanca(_dto.TabelaPreco.Id)).Result.ToListEmptyWhenNull();

                // ToList materializes the merged sequence once, so the many later passes over it
                // do not re-run the concatenation.
                _listaProdutoServicoEmpresa = produtoServicoEmpresaPesaveis.Concat(produtoServicoEmpresaKits).ToList();
                // With no products and no kits no file is written and a failure message is
                // returned.
                if (!_listaProdutoServicoEmpresa.Any())
                {
                    return new ResultadoGeracaoArquivosBalanca { Sucesso = false, MensagemErro = "Nenhum produto pesável ou kit ativo foi encontrado." };
                }

                // Departments, tares, nutrition and extra data must be filled before any file is
                // built. The Alnolor and Systel items look up codes in these lists.
                PreencherDepartamentos();

                PreencherTaras();

                // Nutrition and extra data each cost one remote call, made with the references
                // collected from the merged list.
                PreencherInformacoesNutricionais();

                PreencherInformacoesExtras();

                // A brand not matched by any case writes no file, yet the run still reaches the
                // success result below.
                switch (_dto.Marca)
                {
                    case Balanca.Filizola:
                        // Filizola gets an item file and a per-product department file. It uses
                        // neither the tare list nor nutrition or extra data.
                        GerarArquivoFilizola();
                        GerarArquivoFilizolaDepartamento();
                        break;

                    case Balanca.Alnolor:
                        // The item file goes first, then the department, tare and extra-data files
                        // that the item codes point into.
                        GerarArquivoAlnolor();
                        GerarArquivoAlnolorDepartamento();
                        GerarArquivoAlnolorTara();
                        GerarArquivoAlnolorInformacaoExtra();

                        // Only Mgv6 and Mgv7 write a nutrition file. Any other standard leaves
                        // Alnolor without one, while items still carry their nutrition codes.
                        switch (_dto.PadraoArquivoAlnolor)
                        {
                            case PadraoArquivoAlnolor.Mgv6: GerarArquivoAlnolorInformacaoNutricionalMgv6(); break;
                            case PadraoArquivoAlnolor.Mgv7: GerarArquivoAlnolorInformacaoNutricionalMgv7(); break;
                        }
                        break;

                    case Balanca.UranoTop:
                        // Urano Top writes one file per product, not one file for the whole list.
                        GerarArquivoUranoTop();
                        break;

                    case Balanca.UranoMaximusETopmax:
                        // Urano Maximus and Topmax share one writer that also reads the barcode
                        // weight precision from configuration.
                        GerarArquivoUranoMaximusETopmax();
                        break;

                    case Balanca.Elgin:
                        // Elgin writes only an item file with the same fields as Filizola.
                        GerarArquivoElgin();
                        break;

                    case Balanca.Systel:
                        // Systel writes items, then nutrition, then extra data. It writes no
                        // department or tare file even though items carry department codes.
                        GerarArquivoSystel();
                        GerarArquivoSystelInformacaoNutricional();
                        GerarArquivoSystelInformacaoExtra();
                        break;
                }

                // Reached only after every writer for the brand returned without throwing,
                // including their retried saves.
                return new ResultadoGeracaoArquivosBalanca { Sucesso = true };
            }
            catch (Exception ex)
            {
                // Any failure ends the run here, including a save that used up its retries. The
                // message comes from ex.GetLastException(), and files saved by earlier writers in
                // this run are not removed by this method.
                return new ResultadoGeracaoArquivosBalanca { Sucesso = false, MensagemErro = ex.GetLastException().Message };
            }
        }

        /// <summary>
        /// Calls salvar until it succeeds or TentativasSalvar attempts have failed. It returns on
        /// the first success and sleeps DelayEntreTentativasMs between failed attempts. Example:
        /// fail, sleep, fail, sleep, succeed gives three calls and two waits.
        /// </summary>
        private void SalvarComRetry(Action salvar)
        {
            Exception ultimaExcecao = null;
            for (var tentativa = 0; tentativa < TentativasSalvar; tentativa++)
            {
                try
                {
                    // Every writer passes a lambda that calls Salvar on its own file, so a retry
                    // saves the same built content again.
                    salvar();
                    return;
                }
                catch (Exception ex)
                {
                    ultimaExcecao = ex;
                    // The sleep is skipped after the final attempt, so a save that always fails
                    // does not wait for nothing before rethrowing.
                    if (tentativa < TentativasSalvar - 1)
                    {
                        System.Threading.Thread.Sleep(DelayEntreTentativasMs);
                    }
                }
            }

            // Reached only after all attempts failed. The loop always runs at least once, so
            // ultimaExcecao holds the exception from the final attempt.
            throw ultimaExcecao;
        }

        /// <summary>
        /// Orders products by subgroup inclusion date, then groups by subgroup description. GroupBy
        /// keeps the order of first appearance, so each code follows the oldest entry with that
        /// description. Example: products in "Frios" (older) and "Carnes" (newer) give Frios 1 and
        /// Carnes 2. Two subgroups with the same description share one department.
        /// </summary>
        private void PreencherDepartamentos()
        {
            _listaDepartamentos = new List<Departamento>();

            var contador = 0;
            foreach (var subGrupo in _listaProdutoServicoEmpresa.OrderBy(a => a.SubGrupo.DataInclusao).GroupBy(a => a.SubGrupo.Descricao))
            {
                // The counter rises once per distinct description, so codes are consecutive from 1
                // with no gaps.
                contador += 1;

                _listaDepartamentos.Add(new Departamento
                {
                    Codigo = contador,
                    Descricao = subGrupo.Key
                });
            }
        }

        private void PreencherTaras()
        {
            _listaTaras = new List<Tara>();

            var contador = 0;
            // Groups by tare weight in ascending order. A zero tare is skipped without using a
            // code, so the lightest nonzero tare gets code 1. Example: tares 0, 0.25 and 2 give
            // 0.25 as code 1 and 2 as code 2.
            foreach (var tara in _listaProdutoServicoEmpresa.OrderBy(a => a.Tara).GroupBy(a => a.Tara))
            {
                if (tara.Key != 0)
                {
                    contador += 1;

                    // Weights above 1 are shown in kilograms as stored. Weights up to 1 are shown
                    // in grams, floored, so 0.25 becomes "Tara de 250g" and exactly 1 becomes
                    // "Tara de 1000g".
                    var descricao = tara.Key > 1 ? $"Tara de {tara.Key} KG" : $"Tara de {Convert.ToInt32(Math.Floor(tara.Key * 1000))}g";

                    _listaTaras.Add(new Tara
                    {
                        Codigo = contador,
                        Descricao = descricao,
                        PesoTara = tara.Key
                    });
                }
            }
        }

        /// <summary>
        /// Collects every non-empty nutrition reference, duplicates included, and hands them to the
        /// remote service in one call. The empty list set first is replaced by the service's
        /// answer.
        /// </summary>
        private void PreencherInformacoesNutricionais()
        {
            _listaInformacoesNutricionais = new List<InformacaoNutricionalDto>();
            var idsInformacoesNutricionais = _listaProdutoServicoEmpresa.Where(x => !string.IsNullOrEmpty(x.InformacaoNutricionalReferencia)).Select(x => x.InformacaoNutricionalReferencia);
            _listaInformacoesNutricionais = _service.Canal<IInformacaoNutricionalModuleService, IEnumerable<InformacaoNutricionalDto>>(servico => servico.ObterInformacoesNutricionaisPorId(idsInformacoesNutricionais));
        }

        /// <summary>
        /// Same pattern as the nutrition fill, using the extra-data references and the extra-data
        /// service.
        /// </summary>
        private void PreencherInformacoesExtras()
        {
            _listaInformacoesExtras = new List<InformacaoExtraDto>();
            var idsInformacoesExtras = _listaProdutoServicoEmpresa.Where(x => !string.IsNullOrEmpty(x.InformacaoExtraReferencia)).Select(x => x.InformacaoExtraReferencia);
            _listaInformacoesExtras = _service.Canal<IInformacaoExtraModuleService, IEnumerable<InformacaoExtraDto>>(servico => servico.ObterInformacoesExtrasPorId(idsInformacoesExtras));
        }

        /// <summary>
        /// One item per product. The unit rule compares the unit symbol exactly: "UN" or "KU"
        /// becomes Unidade, anything else, including lower case, becomes Peso.
        /// </summary>
        private void GerarArquivoFilizola()
        {
            var arquivo = new ArquivoFactory<BalancaArquivoFilizola>();

            arquivo.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var produtoServicoEmpresa in _listaProdutoServicoEmpresa)
            {
                arquivo.Arquivo.AdicionarFilizolaItem(Filizola.Criar()
                    .ComCodigoInterno(produtoServicoEmpresa.CodigoInterno)
                    .ComTipoMedidaDoProduto(produtoServicoEmpresa.SiglaUnidadeMedida == "UN" || produtoServicoEmpresa.SiglaUnidadeMedida == "KU" ? MedidaDoProdutoBalanca.Unidade : MedidaDoProdutoBalanca.Peso)
                    .ComDescricao(produtoServicoEmpresa.Descricao)
                    .ComPrecoVenda(produtoServicoEmpresa.PrecoVendaVigente)
                    .ComDiasValidade(produtoServicoEmpresa.IntervaloValidade.TempoValidade)
                    .Build());
            }

            // The whole file is built in memory before the retried save, so a failed attempt does
            // not rebuild the item list.
            SalvarComRetry(() => arquivo.Arquivo.Salvar());
        }

        /// <summary>
        /// Writes one entry per product, keyed by the product's internal code and named after its
        /// subgroup. It does not use the derived department list, so its codes are not the 1-to-n
        /// codes used by Alnolor and Systel.
        /// </summary>
        private void GerarArquivoFilizolaDepartamento()
        {
            var arquivoDepartamento = new ArquivoFactory<BalancaArquivoFilizolaDepartamento>();

            arquivoDepartamento.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var produtoServicoEmpresa in _listaProdutoServicoEmpresa)
            {
                arquivoDepartamento.Arquivo.AdicionarFilizolaDepartamento(FilizolaDepartamento.Criar()
                    .ComCodigo(produtoServicoEmpresa.CodigoInterno)
                    .ComDescricao(produtoServicoEmpresa.SubGrupo.Descricao)
                    .Build());
            }

            SalvarComRetry(() => arquivoDepartamento.Arquivo.Salvar());
        }

        /// <summary>
        /// Alnolor items refer to department, tare, extra data and nutrition by code. The lists they
        /// point to are written to their own files by the methods that follow.
        /// </summary>
        private void GerarArquivoAlnolor()
        {
            // Each item looks up its codes in the lists filled by Gerar. Nutrition and extra data
            // fall back to 0 when no record matches the product's reference. The department is 1
            // when the request asks for a single department, otherwise the derived code for the
            // subgroup description. The tare is matched by weight, and a zero tare has no entry,
            // so it yields the default code 0. The validity date is printed only when the validity
            // period is positive.
            var arquivo = new ArquivoFactory<BalancaArquivoAlnolor>();

            arquivo.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var produtoServicoEmpresa in _listaProdutoServicoEmpresa)
            {
                // The match is by Id against the reference string. The null-conditional and the 0
                // fallback cover products with no reference and references the service did not
                // return.
                var idInformacaoNutricional = _listaInformacoesNutricionais.FirstOrDefault(a => a.Id == produtoServicoEmpresa.InformacaoNutricionalReferencia)?.Codigo ?? 0;

                var informacaoExtra = _listaInformacoesExtras.FirstOrDefault(a => a.Id == produtoServicoEmpresa.InformacaoExtraReferencia);
                var idInformacaoExtra = informacaoExtra?.Codigo ?? 0;

                arquivo.Arquivo.AdicionarAlnolorItem(Alnolor.Criar()
                    // Informações fixas...
                    .ComCodigoDepartamento(_dto.Departamento == MelriRa.Infrastructure.Crosscutting.Interfaces.Departamento.Unico ? 1 : _listaDepartamentos.FirstOrDefault(a => a.Descricao == produtoServicoEmpresa.SubGrupo.Descricao).Codigo)
                    .ComTipoMedidaDoProduto(produtoServicoEmpresa.SiglaUnidadeMedida == "UN" || produtoServicoEmpresa.SiglaUnidadeMedida == "KU" ? MedidaDoProdutoBalanca.Unidade : MedidaDoProdutoBalanca.Peso)
                    .ComCodigoInterno(produtoServicoEmpresa.CodigoInterno)
                    .ComPrecoVenda(produtoServicoEmpresa.PrecoVendaVigente)
                    .ComDiasValidade(produtoServicoEmpresa.IntervaloValidade.TempoValidade)
                    .ComDescricao(produtoServicoEmpresa.Descricao)
                    .ComCodigoInformacaoExtraDoItem(idInformacaoExtra)
                    .ComCodigoImagemDoItem(0) // Não será informado a imagem do produto/kit...
                    .ComCodigoInformacaoNutricional(idInformacaoNutricional)

                    // Informações padrões...
                    .ComImprimirDataValidadeNaEtiqueta(produtoServicoEmpresa.IntervaloValidade.TempoValidade > 0 ? ImprimirDataValidadeOuDataEmbalagemNaEtiqueta.Sim : ImprimirDataValidadeOuDataEmbalagemNaEtiqueta.Nao)
                    .ComImprimirDataEmbalagemNaEtiqueta(_dto.ImprimirDataNaEmbalagemDaEtiqueta ? ImprimirDataValidadeOuDataEmbalagemNaEtiqueta.Sim : ImprimirDataValidadeOuDataEmbalagemNaEtiqueta.Nao)
                    .ComCodigoDoFornecedor(0)
                    .ComLote(string.Empty)
                    .ComCodigoEan13Especial(string.Empty)
                    .ComVersaoDoPreco(0)

                    // Informações padrões MGV6...
                    .ComCodigoTara(_listaTaras.FirstOrDefault(a => a.PesoTara == produtoServicoEmpresa.Tara).Codigo)
                    .Build());
            }

            SalvarComRetry(() => arquivo.Arquivo.Salvar());
        }

        /// <summary>
        /// The department file must use the same codes as the item file. Single mode writes one
        /// department with code 1, matching the code every item gets in that mode. Otherwise it
        /// writes the derived list.
        /// </summary>
        private void GerarArquivoAlnolorDepartamento()
        {
            var arquivoDepartamento = new ArquivoFactory<BalancaArquivoAlnolorDepartamento>();

            arquivoDepartamento.Arquivo.CaminhoDoArquivo = _diretorio;

            if (_dto.Departamento == MelriRa.Infrastructure.Crosscutting.Interfaces.Departamento.Unico)
            {
                arquivoDepartamento.Arquivo.AdicionarAlnolorDepartamento(AlnolorDepartamento.Criar()
                    .ComCodigo(1)
                    .ComDescricao("Único")
                    .Build());
                // The single-department file is saved on its own and the method returns, so the
                // derived list is not added as well.
                SalvarComRetry(() => arquivoDepartamento.Arquivo.Salvar());
                return;
            }

            foreach (var departamento in _listaDepartamentos)
            {
                arquivoDepartamento.Arquivo.AdicionarAlnolorDepartamento(AlnolorDepartamento.Criar()
                    .ComCodigo(departamento.Codigo)
                    .ComDescricao(departamento.Descricao)
                    .Build());
            }

            SalvarComRetry(() => arquivoDepartamento.Arquivo.Salvar());
        }

        /// <summary>
        /// Writes the derived tares with the same codes the items carry. A list holding only zero
        /// tares produces a file with no entries.
        /// </summary>
        private void GerarArquivoAlnolorTara()
        {
            var arquivoTara = new ArquivoFactory<BalancaArquivoAlnolorTara>();

            arquivoTara.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var tara in _listaTaras)
            {
                arquivoTara.Arquivo.AdicionarAlnolorTara(AlnolorTara.Criar()
                    .ComCodigo(tara.Codigo)
                    .ComPesoTara(tara.PesoTara)
                    .ComDescricao(tara.Descricao)
                    .Build());
            }

            SalvarComRetry(() => arquivoTara.Arquivo.Salvar());
        }

        /// <summary>
        /// Writes one record per returned nutrition entry, keyed by its Codigo, which is the code
        /// items write. It covers portion, household measure, energy, macronutrients, fibre and
        /// sodium.
        /// </summary>
        private void GerarArquivoAlnolorInformacaoNutricionalMgv6()
        {
            var arquivoInformacaoNutricional = new ArquivoFactory<BalancaArquivoAlnolorInformacaoNutricionalMgv6>();

            arquivoInformacaoNutricional.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var informacaoNutricional in _listaInformacoesNutricionais)
            {
                arquivoInformacaoNutricional.Arquivo.AdicionarAlnolorInformacaoNutricional(AlnolorInformacaoNutricionalMgv6.Criar()
                    .ComCodigo(informacaoNutricional.Codigo)
                    .ComQuantidadePorcao(informacaoNutricional.QuantidadePorcao)
                    .ComUnidadePorcao(informacaoNutricional.UnidadePorcao)
                    .ComParteInteiraMedidaCaseira(informacaoNutricional.ParteInteiraMedidaCaseira)
                    .ComParteDecimalMedidaCaseira(informacaoNutricional.ParteDecimalMedidaCaseira)
                    .ComMedidaCaseira(informacaoNutricional.MedidaCaseira)
                    .ComValorEnergetico(informacaoNutricional.ValorEnergetico)
                    .ComCarboidratos(informacaoNutricional.Carboidratos)
                    .ComProteinas(informacaoNutricional.Proteinas)
                    .ComGordurasTotais(informacaoNutricional.GordurasTotais)
                    .ComGordurasSaturadas(informacaoNutricional.GordurasSaturadas)
                    .ComGordurasTrans(informacaoNutricional.GordurasTrans)
                    .ComFibraAlimentar(informacaoNutricional.FibraAlimentar)
                    .ComSodio(informacaoNutricional.Sodio)
                    .Build());
            }

            SalvarComRetry(() => arquivoInformacaoNutricional.Arquivo.Salvar());
        }

        /// <summary>
        /// Same records as the Mgv6 writer plus total and added sugars, lactose, galactose,
        /// portions per package, the automatic portion-count flag and the three "high in" warnings.
        /// </summary>
        private void GerarArquivoAlnolorInformacaoNutricionalMgv7()
        {
            var arquivoInformacaoNutricional = new ArquivoFactory<BalancaArquivoAlnolorInformacaoNutricionalMgv7>();

            arquivoInformacaoNutricional.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var informacaoNutricional in _listaInformacoesNutricionais)
            {
                arquivoInformacaoNutricional.Arquivo.AdicionarAlnolorInformacaoNutricional(AlnolorInformacaoNutricionalMgv7.Criar()
                    .ComCodigo(informacaoNutricional.Codigo)
                    .ComQuantidadePorcao(informacaoNutricional.QuantidadePorcao)
                    .ComUnidadePorcao(informacaoNutricional.UnidadePorcao)
                    .ComParteInteiraMedidaCaseira(informacaoNutricional.ParteInteiraMedidaCaseira)
                    .ComParteDecimalMedidaCaseira(informacaoNutricional.ParteDecimalMedidaCaseira)
                    .ComMedidaCaseira(informacaoNutricional.MedidaCaseira)
                    .ComValorEnergetico(informacaoNutricional.ValorEnergetico)
                    .ComCarboidratos(informacaoNutricional.Carboidratos)
                    .ComProteinas(informacaoNutricional.Proteinas)
                    .ComGordurasTotais(informacaoNutricional.GordurasTotais)
                    .ComGordurasSaturadas(informacaoNutricional.GordurasSaturadas)
                    .ComGordurasTrans(informacaoNutricional.GordurasTrans)
                    .ComFibraAlimentar(informacaoNutricional.FibraAlimentar)
                    .ComSodio(informacaoNutricional.Sodio)
                    .ComAcucaresTotais(informacaoNutricional.AcucaresTotais)
                    .ComAcucaresAdicionados(informacaoNutricional.AcucaresAdicionados)
                    .ComLactose(informacaoNutricional.Lactose)
                    .ComGalactose(informacaoNutricional.Galactose)
                    .ComPorcoesPorEmbalagem(informacaoNutricional.PorcoesPorEmbalagem)
                    .ComCalcularAutomaticamenteQuantidadePorcoesPorEmbalagem(informacaoNutricional.CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem)
                    .ComAltoEmAcucarAdicionado(informacaoNutricional.AltoEmAcucarAdicionado)
                    .ComAltoEmGorduraSaturada(informacaoNutricional.AltoEmGorduraSaturada)
                    .ComAltoEmSodio(informacaoNutricional.AltoEmSodio)
                    .Build());
            }

            SalvarComRetry(() => arquivoInformacaoNutricional.Arquivo.Salvar());
        }

        /// <summary>
        /// Writes each returned extra-data record under the Codigo that items reference.
        /// </summary>
        private void GerarArquivoAlnolorInformacaoExtra()
        {
            var arquivoInformacaoExtra = new ArquivoFactory<BalancaArquivoAlnolorInformacaoExtra>();

            arquivoInformacaoExtra.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var informacaoExtra in _listaInformacoesExtras)
            {
                arquivoInformacaoExtra.Arquivo.AdicionarAlnolorInformacaoExtra(AlnolorInformacaoExtra.Criar()
                    .ComCodigo(informacaoExtra.Codigo)
                    .ComDescricao(informacaoExtra.Descricao)
                    .ComInformacao(informacaoExtra.Informacao)
                    .Build());
            }

            SalvarComRetry(() => arquivoInformacaoExtra.Arquivo.Salvar());
        }

        /// <summary>
        /// A new file object is created and saved for each product, each pointed at the same
        /// directory. Nutrition and recipe codes are fixed at 0, and the validity unit is months
        /// when the product's interval says Mes, otherwise days.
        /// </summary>
        private void GerarArquivoUranoTop()
        {
            foreach (var produtoServicoEmpresa in _listaProdutoServicoEmpresa)
            {
                var arquivo = new ArquivoFactory<BalancaArquivoUranoTop>();

                arquivo.Arquivo.CaminhoDoArquivo = _diretorio;

                // This writer assigns a single UranoTop record to the file rather than adding to a
                // list, which is why each product needs its own file object.
                arquivo.Arquivo.UranoTop = UranoTop.Criar()
                    .ComCodigoInterno(produtoServicoEmpresa.CodigoInterno)
                    .ComDescricao(produtoServicoEmpresa.Descricao)
                    .ComPrecoVenda(produtoServicoEmpresa.PrecoVendaVigente)
                    .ComValidade(produtoServicoEmpresa.IntervaloValidade.TempoValidade)
                    .ComTipoValidade(produtoServicoEmpresa.IntervaloValidade.Mes ? IntervaloValidade.Mes : IntervaloValidade.Dia)
                    .ComCodigoInformacaoNutricional(0)
                    .ComCodigoReceita(0)
                    .Build();

                SalvarComRetry(() => arquivo.Arquivo.Salvar());
            }
        }

        private void GerarArquivoUranoMaximusETopmax()
        {
            var arquivo = new ArquivoFactory<BalancaArquivoUranoMaximusETopmax>();

            arquivo.Arquivo.CaminhoDoArquivo = _diretorio;

            // The barcode configuration is fetched once per run, before the loop, and decides how
            // many decimals weighed items use.
            TipoInformacaoCodigoBarra tipoInformacaoCodigoBarra = TiposInformacaoCodigoBarra.Obter(_service.Canal<IConfiguracaoModuleService, int>(x => x.ObterInformacaoCodigoBarras()));

            foreach (var produtoServicoEmpresa in _listaProdutoServicoEmpresa)
            {
                MedidaDoProdutoBalancaUranoMaximusETopmax medidaDoProdutoBalancaUranoMaximusETopmax;
                // Unit items use the same "UN"/"KU" test as the other brands. Weighed items take
                // three decimals when the configuration is PesoTresDecimais and two decimals for
                // any other value.
                if (produtoServicoEmpresa.SiglaUnidadeMedida == "UN" || produtoServicoEmpresa.SiglaUnidadeMedida == "KU")
                {
                    medidaDoProdutoBalancaUranoMaximusETopmax = MedidaDoProdutoBalancaUranoMaximusETopmax.Unidade;
                }
                else
                {
                    medidaDoProdutoBalancaUranoMaximusETopmax = tipoInformacaoCodigoBarra.Is<PesoTresDecimais>() ? MedidaDoProdutoBalancaUranoMaximusETopmax.PesoTresDecimais : MedidaDoProdutoBalancaUranoMaximusETopmax.PesoDoisDecimais;
                }

                // Every item is marked for transmission to the scale. The validity unit follows
                // the same Mes-or-Dia rule as Urano Top.
                arquivo.Arquivo.AdicionarUranoMaximusETopmaxItem(UranoMaximusETopmax.Criar()
                    .ComCodigoInterno(produtoServicoEmpresa.CodigoInterno)
                    .ComTransmitirProdutoParaBalanca(TransmitirProdutoParaBalanca.Sim)
                    .ComTipoMedidaDoProdutoBalancaUranoMaximusETopmax(medidaDoProdutoBalancaUranoMaximusETopmax)
                    .ComDescricao(produtoServicoEmpresa.Descricao)
                    .ComPrecoVenda(produtoServicoEmpresa.PrecoVendaVigente)
                    .ComValidade(produtoServicoEmpresa.IntervaloValidade.TempoValidade)
                    .ComTipoValidade(produtoServicoEmpresa.IntervaloValidade.Mes ? IntervaloValidade.Mes : IntervaloValidade.Dia)
                    .Build());
            }

            SalvarComRetry(() => arquivo.Arquivo.Salvar());
        }

        /// <summary>
        /// Each product becomes one item with its internal code, unit rule, description, current
        /// price and validity days, all saved in one file.
        /// </summary>
        private void GerarArquivoElgin()
        {
            var arquivo = new ArquivoFactory<BalancaArquivoElgin>();

            arquivo.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var produtoServicoEmpresa in _listaProdutoServicoEmpresa)
            {
                arquivo.Arquivo.AdicionarElginItem(Elgin.Criar()
                    .ComCodigoInterno(produtoServicoEmpresa.CodigoInterno)
                    .ComTipoMedidaDoProduto(produtoServicoEmpresa.SiglaUnidadeMedida == "UN" || produtoServicoEmpresa.SiglaUnidadeMedida == "KU" ? MedidaDoProdutoBalanca.Unidade : MedidaDoProdutoBalanca.Peso)
                    .ComDescricao(produtoServicoEmpresa.Descricao)
                    .ComPrecoVenda(produtoServicoEmpresa.PrecoVendaVigente)
                    .ComDiasValidade(produtoServicoEmpresa.IntervaloValidade.TempoValidade)
                    .Build());
            }

            SalvarComRetry(() => arquivo.Arquivo.Salvar());
        }

        /// <summary>
        /// Systel items follow the same code rules as Alnolor for department, nutrition and extra
        /// data, but carry no tare.
        /// </summary>
        private void GerarArquivoSystel()
        {
            var arquivo = new ArquivoFactory<BalancaArquivoSystel>();

            arquivo.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var produtoServicoEmpresa in _listaProdutoServicoEmpresa)
            {
                var idInformacaoNutricional = _listaInformacoesNutricionais.FirstOrDefault(a => a.Id == produtoServicoEmpresa.InformacaoNutricionalReferencia)?.Codigo ?? 0;

                var informacaoExtra = _listaInformacoesExtras.FirstOrDefault(a => a.Id == produtoServicoEmpresa.InformacaoExtraReferencia);
                var idInformacaoExtra = informacaoExtra?.Codigo ?? 0;

                // The department, unit, nutrition, extra-data and label-date rules are the same as
                // in the Alnolor item, and image, supplier, lot, special EAN-13 and price version
                // get the same fixed values.
                arquivo.Arquivo.AdicionarSystelItem(Systel.Criar()
                    // Informações fixas...
                    .ComCodigoDepartamento(_dto.Departamento == MelriRa.Infrastructure.Crosscutting.Interfaces.Departamento.Unico ? 1 : _listaDepartamentos.FirstOrDefault(a => a.Descricao == produtoServicoEmpresa.SubGrupo.Descricao).Codigo)
                    .ComTipoMedidaDoProduto(produtoServicoEmpresa.SiglaUnidadeMedida == "UN" || produtoServicoEmpresa.SiglaUnidadeMedida == "KU" ? MedidaDoProdutoBalanca.Unidade : MedidaDoProdutoBalanca.Peso)
                    .ComCodigoInterno(produtoServicoEmpresa.CodigoInterno)
                    .ComPrecoVenda(produtoServicoEmpresa.PrecoVendaVigente)
                    .ComDiasValidade(produtoServicoEmpresa.IntervaloValidade.TempoValidade)
                    .ComDescricao(produtoServicoEmpresa.Descricao)
                    .ComCodigoInformacaoExtraDoItem(idInformacaoExtra)
                    .ComCodigoImagemDoItem(0) // Não será informado a imagem do produto/kit...
                    .ComCodigoInformacaoNutricional(idInformacaoNutricional)

                    // Informações padrões...
                    .ComImprimirDataValidadeNaEtiqueta(produtoServicoEmpresa.IntervaloValidade.TempoValidade > 0 ? ImprimirDataValidadeOuDataEmbalagemNaEtiqueta.Sim : ImprimirDataValidadeOuDataEmbalagemNaEtiqueta.Nao)
                    .ComImprimirDataEmbalagemNaEtiqueta(_dto.ImprimirDataNaEmbalagemDaEtiqueta ? ImprimirDataValidadeOuDataEmbalagemNaEtiqueta.Sim : ImprimirDataValidadeOuDataEmbalagemNaEtiqueta.Nao)
                    .ComCodigoDoFornecedor(0)
                    .ComLote(string.Empty)
                    .ComCodigoEan13Especial(string.Empty)
                    .ComVersaoDoPreco(0)
                    .Build());
            }

            SalvarComRetry(() => arquivo.Arquivo.Salvar());
        }

        /// <summary>
        /// Writes the full nutrition set, matching the Alnolor Mgv7 fields, with no choice of
        /// standard. Items point to these records by Codigo.
        /// </summary>
        private void GerarArquivoSystelInformacaoNutricional()
        {
            var arquivoInformacaoNutricional = new ArquivoFactory<BalancaArquivoSystelInformacaoNutricional>();

            arquivoInformacaoNutricional.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var informacaoNutricional in _listaInformacoesNutricionais)
            {
                arquivoInformacaoNutricional.Arquivo.AdicionarSystelInformacaoNutricional(SystelInformacaoNutricional.Criar()
                    .ComCodigo(informacaoNutricional.Codigo)
                    .ComQuantidadePorcao(informacaoNutricional.QuantidadePorcao)
                    .ComUnidadePorcao(informacaoNutricional.UnidadePorcao)
                    .ComParteInteiraMedidaCaseira(informacaoNutricional.ParteInteiraMedidaCaseira)
                    .ComParteDecimalMedidaCaseira(informacaoNutricional.ParteDecimalMedidaCaseira)
                    .ComMedidaCaseira(informacaoNutricional.MedidaCaseira)
                    .ComValorEnergetico(informacaoNutricional.ValorEnergetico)
                    .ComCarboidratos(informacaoNutricional.Carboidratos)
                    .ComProteinas(informacaoNutricional.Proteinas)
                    .ComGordurasTotais(informacaoNutricional.GordurasTotais)
                    .ComGordurasSaturadas(informacaoNutricional.GordurasSaturadas)
                    .ComGordurasTrans(informacaoNutricional.GordurasTrans)
                    .ComFibraAlimentar(informacaoNutricional.FibraAlimentar)
                    .ComSodio(informacaoNutricional.Sodio)
                    .ComAcucaresTotais(informacaoNutricional.AcucaresTotais)
                    .ComAcucaresAdicionados(informacaoNutricional.AcucaresAdicionados)
                    .ComLactose(informacaoNutricional.Lactose)
                    .ComGalactose(informacaoNutricional.Galactose)
                    .ComPorcoesPorEmbalagem(informacaoNutricional.PorcoesPorEmbalagem)
                    .ComCalcularAutomaticamenteQuantidadePorcoesPorEmbalagem(informacaoNutricional.CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem)
                    .ComAltoEmAcucarAdicionado(informacaoNutricional.AltoEmAcucarAdicionado)
                    .ComAltoEmGorduraSaturada(informacaoNutricional.AltoEmGorduraSaturada)
                    .ComAltoEmSodio(informacaoNutricional.AltoEmSodio)
                    .Build());
            }

            SalvarComRetry(() => arquivoInformacaoNutricional.Arquivo.Salvar());
        }

        /// <summary>
        /// Writes each returned extra-data record under the Codigo that Systel items reference.
        /// </summary>
        private void GerarArquivoSystelInformacaoExtra()
        {
            var arquivoInformacaoExtra = new ArquivoFactory<BalancaArquivoSystelInformacaoExtra>();

            arquivoInformacaoExtra.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var informacaoExtra in _listaInformacoesExtras)
            {
                arquivoInformacaoExtra.Arquivo.AdicionarSystelInformacaoExtra(SystelInformacaoExtra.Criar()
                    .ComCodigo(informacaoExtra.Codigo)
                    .ComDescricao(informacaoExtra.Descricao)
                    .ComInformacao(informacaoExtra.Informacao)
                    .Build());
            }

            SalvarComRetry(() => arquivoInformacaoExtra.Arquivo.Salvar());
        }

        /// <summary>
        /// Being a struct, a FirstOrDefault with no match yields Codigo 0 instead of null. In
        /// practice every subgroup description used by the items has an entry.
        /// </summary>
        private struct Departamento
        {
            public int Codigo { get; set; }

            public string Descricao { get; set; }
        }

        /// <summary>
        /// Being a struct, the tare lookup for a zero-tare product, which has no entry, returns the
        /// default value, and the item gets tare code 0 instead of throwing.
        /// </summary>
        private struct Tara
        {
            public int Codigo { get; set; }

            public string Descricao { get; set; }

            public decimal PesoTara { get; set; }
        }
    }
}
